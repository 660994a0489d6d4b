/*
 * One row in the tournaments list. Init stores the owning TournamentsListWorld. SetData shows the
 * tournament ID as the passcode, plus the phase name, localized region name and spectator count,
 * then enables the element. SelectOption returns the stored ID to the list.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using TMPro;
using UnityEngine.Timeline;
using Photon.Realtime;
using UnityEngine.Localization;

public class TournamentOption : UINavigationElement
{
    public TMP_Text PasscodeText;
    public TMP_Text PhaseText;
    public TMP_Text RegionText;
    public TMP_Text SpectatorsText;


    OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    TournamentsListWorld tournamentsList;
    string tournamentID;

    public void Init(TournamentsListWorld tournamentsList)
    {
        this.tournamentsList = tournamentsList;
    }

    public void SetData(TournamentData data)
    {
        tournamentID = data.CurrentTournamentId;
        PasscodeText.text = tournamentID;
        PhaseText.text = onlineManager.TournamentManager.GetTournamentPhaseName(data.CurrentPhase);
        // The region string is looked up through the list by tournament ID, so Init must run
        // before SetData. It is then mapped to region data for the localized name.
        string regionString = tournamentsList.GetTournamentRegion(tournamentID);
        RegionData regionData = onlineSystem.GetRegionData(regionString);
        RegionText.text = regionData.RegionName.GetLocalizedString();
        SpectatorsText.text = data.SpectatorsAmount.ToString();
        ToggleElement(true);
    }

    public void SelectOption()
    {
        tournamentsList.SelectTournament(tournamentID);
    }
}
