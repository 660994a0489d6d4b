/*
 * Lists online tournaments as spectator choices and lets the player join one by typed code.
 * Showing the screen starts a refresh. Panels go to None and a searching label appears; after one
 * real-time second the list is requested. The callback keeps the full result for code lookups,
 * fills option slots with tournaments that have active players, and picks the List or NotFound
 * panel. UpdateScreen maps input by current panel. A join, from a list option or a typed code,
 * checks the code against the last fetch, reconnects to another region if needed, then hands the
 * tournament to the tournament manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using System.Linq;

public class TournamentsListWorld : MainMenuWorldScreen
{
    /// <summary>
    /// currentPanel decides which inputs UpdateScreen reacts to; None is used while a refresh is
    /// loading.
    /// </summary>
    public enum TournamentsListPanel
    {
        None,
        List,
        NotFound,
        Search
    }

    public Transform Options;
    public UINavigator ListUINavigator;
    public UINavigator SearchPanelUINavigator;
    public GameObject ListPanel;
    public GameObject NotFoundPanel;
    public GameObject SearchPanel;
    public GameObject ScrollBar;
    public StellarInputField PasswordInputField;

    [Header("Strings")]
    public LocalizedString RefreshString;
    public LocalizedString SearchString;
    public LocalizedString SearchingString;
    public LocalizedString ConfirmString;
    public LocalizedString TournamentString; 

    private TournamentsListPanel currentPanel;
    /// <summary>
    /// Set by SelectTournament and read by EnterTournament, possibly after a region reconnect.
    /// </summary>
    private string selectedTournamentID;

    /// <summary>
    /// Unfiltered, unsorted result of the latest successful fetch. TournamentExist and
    /// GetTournamentRegion search it, so codes are checked only against that fetch.
    /// </summary>
    private List<TournamentData> currentTournaments = new List<TournamentData>();
    public override void Initialize(MainMenuScreen mainMenuScreen)
    {
        base.Initialize(mainMenuScreen);

        // Every child of Options is expected to carry a TournamentOption; each is given this
        // screen.
        for (int i = 0; i < Options.childCount; i++)
        {
            GetOption(i).Init(this);
        }

    }

    public override void Show()
    {
        base.Show();
        mainMenu.Header.ToggleTabsInput(false);
        mainMenu.LeaningHeader.ShowSectionLabel(TournamentString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();
        RefreshList();
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // Refresh and search are only read on List and NotFound, and Start only on Search, so only
        // Cancel acts while the None panel is up.
        if (currentPanel == TournamentsListPanel.List || currentPanel == TournamentsListPanel.NotFound)
        {
            if (stellarInputSystem.GetUIInputDown(UIKey.Option1))
            {
                RefreshList();
            }
            else if (stellarInputSystem.GetUIInputDown(UIKey.BumperR))
            {
                SetPanel(TournamentsListPanel.Search);
            }

        }
        else if (currentPanel == TournamentsListPanel.Search)
        {
            if (stellarInputSystem.GetUIInputDown(UIKey.Start))
            {
                JoinTournament();
            }
        }

        // Cancel is checked on every panel, including during a refresh.
        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
        {
            mainMenu.ChangeScreen("MainMenuHub", "FromTournamentList");
        }
    }

    public void RefreshList()
    {
        StartCoroutine(RefreshListCoroutine());
    }

    IEnumerator RefreshListCoroutine()
    {
        SetPanel(TournamentsListPanel.None);
        mainMenu.Footer.SetLoadingLabel(SearchingString.GetLocalizedString());
        mainMenu.Footer.LoadingLabel.GetComponent<RectTransformAutoRebuild>().Rebuild();
        yield return new WaitForSecondsRealtime(1f);
        RefreshTournamentsList();
    }

    public void RefreshTournamentsList()
    {
        BrainCloudManager.TournamentListResult callback = (success, tournamentsList) =>
        {
            if (success == true)
            {
                // Stored before sorting and filtering, so code lookups also find tournaments
                // without active players.
                currentTournaments = tournamentsList;
                if (tournamentsList.Count > 0)
                {
                    // OrderBy is stable, so tournaments in the same phase keep the order the
                    // service returned.
                    tournamentsList = tournamentsList.OrderBy(data => data.CurrentPhase).ToList();
                    int validIndex = 0;

                    // i walks the sorted list and validIndex counts filled slots. The loop stops
                    // once i reaches the slot count, so with 5 tournaments and 3 slots only the
                    // first 3 sorted entries are considered, even if some are skipped.
                    for (int i = 0; i < tournamentsList.Count; i++)
                    {
                        if (Options.childCount <= i) { break; }
                        if (tournamentsList[i].GetActivePlayers() >= 1)
                        {
                            GetOption(validIndex).SetData(tournamentsList[i]);
                            validIndex++;
                        }
                    }

                    // Slots from validIndex up are switched off; for example, 2 filled slots of 6
                    // turns off slots 2 to 5.
                    if (validIndex >= 1)
                    {   
                        for (int i = validIndex; i < Options.childCount; i++)
                        {
                            GetOption(i).ToggleElement(false); //Deactivate the rest of options
                        }
                        SetPanel(TournamentsListPanel.List);
                    }
                    else
                    {
                        SetPanel(TournamentsListPanel.NotFound);
                    }
                }
                else
                {
                    SetPanel(TournamentsListPanel.NotFound);
                }
            }
            else
            {
                SetPanel(TournamentsListPanel.NotFound);
            }
        };
        onlineManager.BraincloudManager.GetTournamentList(callback);
    }

    /// <summary>
    /// Records the panel for UpdateScreen and shows one of the three panel objects, or none for
    /// None. It also sets which navigator is enabled and adds footer buttons matching the inputs
    /// UpdateScreen reads.
    /// </summary>
    public void SetPanel(TournamentsListPanel panel)
    {
        currentPanel = panel;

        mainMenu.Footer.SetBackAction(true);

        switch (panel)
        {
            case TournamentsListPanel.List:
                mainMenu.Header.ToggleTabsInput(false);

                ListPanel.SetActive(true);
                // The scroll bar appears only when enabled entries exceed the navigator's
                // threshold: with a threshold of 4, four entries hide it and five show it.
                if (ListUINavigator.GetEnabledElementsCount() <= ListUINavigator.AmountOfOptionsToEnableScroll)
                {
                    ScrollBar.SetActive(false);
                }
                else
                {
                    ScrollBar.SetActive(true);
                }

                NotFoundPanel.SetActive(false);
                SearchPanel.SetActive(false);

                ListUINavigator.EnableNavigation(true);
                SearchPanelUINavigator.DisableNavigation(true);

                mainMenu.Footer.AddFooterButton(RefreshString.GetLocalizedString(), UIKey.Option1);
                mainMenu.Footer.AddFooterButton(SearchString.GetLocalizedString(), UIKey.BumperR);

                break;

            case TournamentsListPanel.NotFound:
                mainMenu.Header.ToggleTabsInput(false);

                NotFoundPanel.SetActive(true);
                ListPanel.SetActive(false);
                SearchPanel.SetActive(false);

                ListUINavigator.DisableNavigation(true);
                SearchPanelUINavigator.DisableNavigation(true);

                mainMenu.Footer.AddFooterButton(RefreshString.GetLocalizedString(), UIKey.Option1);
                mainMenu.Footer.AddFooterButton(SearchString.GetLocalizedString(), UIKey.BumperR);

                break;

            case TournamentsListPanel.Search:
                mainMenu.Header.ToggleTabsInput(false, false);

                SearchPanel.SetActive(true);
                NotFoundPanel.SetActive(false);
                ListPanel.SetActive(false);

                ListUINavigator.DisableNavigation(true);
                SearchPanelUINavigator.EnableNavigation(true);
                PasswordInputField.Clear();
                mainMenu.Footer.AddFooterButton(ConfirmString.GetLocalizedString(), UIKey.Start);
                // On PC the password field is activated right away; other platforms do not
                // activate it here.
                if(stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
                {
                    PasswordInputField.Activate();
                }

                break;
            case TournamentsListPanel.None:
                SearchPanel.SetActive(false);
                mainMenu.Header.ToggleTabsInput(false);

                NotFoundPanel.SetActive(false);
                ListPanel.SetActive(false);

                ListUINavigator.DisableNavigation(true);
                SearchPanelUINavigator.DisableNavigation(true);
                break;
        }
    }

    TournamentOption GetOption(int index)
    {
        return Options.GetChild(index).GetComponent<TournamentOption>();
    }

    public void JoinTournament()
    {
        // Ignored while a popup is open, such as the alert from a failed join, so Start does not
        // resubmit behind it.
        if (uiManager.PopupManager.IsPopupActive()) return;
        string typedCode = PasswordInputField.GetTypedString();

        if (string.IsNullOrEmpty(typedCode))
        {
            PasswordInputField.Activate();
            return;
        }
        else
        {
            // All spaces are removed, so "AB 12 CD" is looked up as "AB12CD".
            typedCode = typedCode.Replace(" ", "");
            SelectTournament(typedCode);
        }
    }

    /// <summary>
    /// Also used for list choices. The ID must be in the last fetched list. Its region is compared
    /// with the current one, and a mismatch forces a reconnect before entering.
    /// </summary>
    public void SelectTournament(string tournamentID)
    {
        if (!stellarOnlineSystem.CheckInternetConnection())
        {
            return;
        }

        if (!TournamentExist(tournamentID))
        {
            ShowErrorJoining();
            return;
        }

        selectedTournamentID = tournamentID;

        string region = GetTournamentRegion(tournamentID);

        if (region != stellarOnlineSystem.CurrentOnlineRegion)
        {
            CustomLog.Print("Changing to tournament region: " + region, "tournament");
            stellarOnlineSystem.CurrentOnlineRegion = region;
            // The handler is attached before ReconnectToServers so the reconnect result reaches
            // RegionChanged.
            StellarEvents.PhotonReconnect += RegionChanged;
            stellarOnlineSystem.ServerOperations.ReconnectToServers();
        }
        else
        {
            EnterTournament();
        }
    }

    void RegionChanged(bool success, string errorID)
    {
        // Detaches itself first, so each region change is answered once.
        StellarEvents.PhotonReconnect -= RegionChanged;
        if (!success)
        {
            ShowErrorJoining();
        }
        else
        {
            EnterTournament();
        }
    }

    private void ShowErrorJoining()
    {
        uiManager.PopupManager.ShowAlert("ErrorJoiningTournament");
        SearchPanelUINavigator.HighlightFirstActiveElement();
        PasswordInputField.Activate();
    }

    /// <summary>
    /// Reads selectedTournamentID, so SelectTournament must have run first. The tournament is
    /// entered as a non-spectator.
    /// </summary>
    public void EnterTournament()
    {
        onlineManager.TournamentManager.TournamentFound(true, selectedTournamentID, 0, GetTournamentRegion(selectedTournamentID));
        onlineManager.TournamentManager.BecomeSpectator(false);
        mainMenu.LeaningHeader.Hide();
        mainMenu.ChangeScreen("TournamentScreen");
    }

    public bool TournamentExist(string tournamentID)
    {
        foreach (TournamentData tournament in currentTournaments)
        {
            if (tournament.CurrentTournamentId == tournamentID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns an empty string for an unknown ID; SelectTournament checks TournamentExist before
    /// calling this.
    /// </summary>
    public string GetTournamentRegion(string tournamentID)
    {
        foreach (TournamentData tournament in currentTournaments)
        {
            if (tournament.CurrentTournamentId == tournamentID)
            {
                return tournament.Region;
            }
        }
        return "";
    }
}
