using Quantum;
using UnityEngine;

[CreateAssetMenu(fileName = "AnnouncerVOData", menuName = "ScriptableObjects/AnnouncerVOData", order = 1)]
public class AnnouncerVOData : ScriptableObject
{
    public StaltaRioudioSystem AudioSystem => StellarManager.Instance.AudioSystem;

    public StaltaRioudioEventInfo GenericMidMatchCommentEvent;

    public StaltaRioudioEventInfo EnterCharacterSelectScreenEvent;
    public StaltaRioudioEventInfo EnterLevelSelectScreenEvent;
    public StaltaRioudioEventInfo LevelSelectedEvent;

    public StaltaRioudioEventInfo TournamentStartEvent;
    public StaltaRioudioEventInfo TournamentRoundEvent;
    public StaltaRioudioEventInfo TournamentFinalEvent;
    public StaltaRioudioEventInfo TournamentWinnerEvent;

    /// <summary>
    /// The winner's character, whose name the announcer says on TournamentNameEvent
    /// </summary>
    public int WinnerCharacterName { get; set; }

    public void StartGameplayEvent(GameplayAnnouncerVOEvent voEvent)
    {
        switch (voEvent)
        {
            case GameplayAnnouncerVOEvent.GenericMidMatchComment:
                PlayEvent(GenericMidMatchCommentEvent, true);
                break;
        }
    }

    public void StartUIEvent(UIAnnouncerVOEvent voEvent)
    {
        switch (voEvent)
        {
            case UIAnnouncerVOEvent.EnterCharacterSelectScreen:
                PlayEvent(EnterCharacterSelectScreenEvent, false);
                break;
            case UIAnnouncerVOEvent.EnterLevelSelectScreen:
                PlayEvent(EnterLevelSelectScreenEvent, false);
                break;
            case UIAnnouncerVOEvent.LevelSelected:
                PlayEvent(LevelSelectedEvent, false);
                break;
        }
    }

    public void StartTournamentEvent(TournamentAnnouncerVOEvent voEvent)
    {
        switch (voEvent)
        {
            case TournamentAnnouncerVOEvent.TournamentStart:
                PlayEvent(TournamentStartEvent, false);
                break;
            case TournamentAnnouncerVOEvent.TournamentRound:
                PlayEvent(TournamentRoundEvent, false);
                break;
            case TournamentAnnouncerVOEvent.TournamentFinal:
                PlayEvent(TournamentFinalEvent, false);
                break;
            case TournamentAnnouncerVOEvent.TournamentWinner:
                PlayEvent(TournamentWinnerEvent, false);
                break;
            case TournamentAnnouncerVOEvent.TournamentNameEvent:
                AudioSystem.PlaySFX(AudioInstanceCategoryID.Announcer, $"event:/Announcer/Names/{CharacterID.GetValue(WinnerCharacterName)}", 0, 0f, 0, false);
                break;
        }
    }

    private void PlayEvent(StaltaRioudioEventInfo eventInfo, bool fromGameplay)
    {
        if (eventInfo == null || string.IsNullOrEmpty(eventInfo.EventID.Value)) return;

        AudioSystem.PlaySFX(AudioInstanceCategoryID.Announcer, eventInfo.EventID.Value, 0, 0f, eventInfo.Priority, fromGameplay);
    }
}
