using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;

/// <summary>
/// The local versus level select ("LevelSelect", after the character select): each local player picks a stage or
/// random; once all are ready, one of their picks is drawn and the race loads with the players and CPUs.
/// </summary>
public class LevelSelect : LevelSelectBase
{
    #region  Variables

    private bool readyToStart;
    private bool anyReady;

    #endregion

    #region  Public Methods

    public override void Show()
    {
        dataSystem.MatchData.MatchRules.GameMode = GameModeID.Race;
        readyToStart = false;
        anyReady = false;

        base.Show();

        MainMenu.LevelSelectStreetTexts.AssignLocalVersusTexts();
        MainMenu.Footer.SetBackAction(true);
        UINavigator.gameObject.SetActive(true);
        LevelSelectedAnimation.gameObject.SetActive(false);

        LevelSelector.SelectorUpdated += SelectorUpdated;
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // A ready player's cancel only takes the ready back (LevelSelector)
        if (!readyToStart && !anyReady && inputSystem.GetUIInputDown(UIKey.Cancel))
        {
            ReturnToPreviousScreen();
            return;
        }

        anyReady = Selectors.Exists(x => x.Ready);
    }

    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        PlayBackSound();
        MainMenu.ChangeScreen("CharacterSelect", "FromLevelSelect");
    }

    public override void Disable()
    {
        base.Disable();
        LevelSelector.SelectorUpdated -= SelectorUpdated;
    }

    #endregion

    #region  Private Methods

    private void SelectorUpdated(LevelSelector updatedSelector)
    {
        if (readyToStart || !ScreenActive || !AreAllSelectorsReady())
            return;

        readyToStart = true;

        List<LevelSelector> selectors = GetEnabledSelectors();
        LevelSelector chosen = selectors[Random.Range(0, selectors.Count)];
        HashString stageID;
        StageLayout layout;
        if (chosen.RandomLevel)
        {
            List<StageData> availableStages = stellarData.StagesData.Stages.FindAll(x => x.Layouts.Any(a => a.BlacklistedFromRandom == false));
            stageID = availableStages[Random.Range(0, availableStages.Count)].StageID;

            List<StageLayout> availableLayouts = stellarData.StagesData.GetStageData(stageID).Layouts.FindAll(x => x.BlacklistedFromRandom == false);
            layout = availableLayouts[Random.Range(0, availableLayouts.Count)];
        }
        else
        {
            stageID = chosen.LevelID;
            layout = chosen.GetStageData().Layouts[chosen.LevelLayoutIndex];
        }

        dataSystem.MatchData.StageID = stageID;
        dataSystem.MatchData.StageLayout = layout.LayoutID;

        LevelSelectedAnimation.SetLevelName(layout.Name.GetLocalizedString());
        LevelSelectedAnimation.SetLevelImage(layout.RenderSprite);
        inputSystem.BlockInput();
        StartCoroutine(StartLevel(selectors.Count > 1));
    }

    private IEnumerator StartLevel(bool deciding)
    {
        UINavigator.gameObject.SetActive(false);
        LevelSelectedAnimation.gameObject.SetActive(true);
        if (deciding)
        {
            yield return new WaitForSeconds(DecidingAnimationDuration);
        }
        else
        {
            LevelSelectedAnimation.Animator.SetTrigger("SkipDeciding");
        }
        audioManager.PlayAnnouncerUIVOEvent(UIAnnouncerVOEvent.LevelSelected);
        yield return new WaitForSeconds(ShowChosenLevelAnimationDuration);
        LevelSelectedAnimation.Animator.enabled = false;
        sceneLoadManager.LoadLevel(dataSystem.LocalPlayers, dataSystem.MatchData.MatchNPC.StartNPC, dataSystem.MatchData.StageID, dataSystem.MatchData.StageLayout, dataSystem.MatchData.MatchRules.GameMode);
    }

    #endregion
}
