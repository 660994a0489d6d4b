/*
 * Runs the training level-select screen. On Show it listens for selector updates and starts the
 * first selector on a random level. Each update refreshes the personal-best readout for the chosen
 * stage layout. Once every selector is ready, it resolves a stage and layout (a random pick among
 * layouts not blacklisted from random, if requested) and stores them in the match data. It then
 * blocks input and starts a coroutine that plays the chosen-level animation before loading the
 * stage in training mode. Disable removes the handler added in Show.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelSelectTraining : LevelSelectBase
{
    #region  Variables

    private SaveManager saveManager => GameManager.Instance.SaveManager;

    /// <summary>
    /// Set when the level is locked in. From then on SelectorUpdated returns at once, so later
    /// selector events cannot start a second load.
    /// </summary>
    private bool readyToStart;

    #endregion

    #region  Public Methods

    public override void Show()
    {
        base.Show();
        MainMenu.LevelSelectStreetTexts.AssignPracticeTexts();
        MainMenu.Footer.SetBackAction(true);

        // The event is reached through the LevelSelector type rather than an instance, and Disable
        // removes this same handler.
        LevelSelector.SelectorUpdated += SelectorUpdated;
        Selectors[0].SetRandomLevel(true);
    }

    #endregion

    #region  Private Methods

    private void SelectorUpdated(LevelSelector updatedSelector)
    {
        if (readyToStart)
            return;

        LevelSelector s = Selectors[0];
        LevelSelectTrainingWorld world = (LevelSelectTrainingWorld)WorldUI;
        // A random choice or an empty level ID has no single layout to look up, so the placeholder
        // time is shown instead.
        if(s.RandomLevel || s.LevelID.IsEmpty())
        {
            world.ShowPlaceholderPersonalBest();
        }
        else
        {
            // Only the first selector is read here. Its layout index picks the layout whose ID,
            // together with the level ID, keys the saved best lap time.
            string layoutID = stellarData.StagesData.GetStageData(s.LevelID).Layouts[s.LevelLayoutIndex].LayoutID;
            BestLevelLapTime bestLevelLapTime = saveManager.Data.GetBestLevelLapTime(s.LevelID,layoutID);
            world.ShowPersonalBest(bestLevelLapTime.BestTime);
        }

        if (AreAllSelectorsReady())
        {
            readyToStart = true;
            StageLayout layout;
            Quantum.HashString stageID;
            if (s.RandomLevel)
            {
                // A stage qualifies if at least one of its layouts is not blacklisted, so the
                // filtered layout list below has at least one entry for the chosen stage.
                List<StageData> availableStages = stellarData.StagesData.Stages.FindAll(x => x.Layouts.Any(a => a.BlacklistedFromRandom == false));

                int stageIndex = Random.Range(0, availableStages.Count);
                stageID = availableStages[stageIndex].StageID;

                List<StageLayout> layouts = stellarData.StagesData.GetStageData(stageID).Layouts;
                List<StageLayout> availableLayouts = layouts.FindAll(x => x.BlacklistedFromRandom == false);

                // The int overload of Random.Range excludes the upper bound, so three available
                // layouts give an index of 0, 1 or 2.
                int layoutIndex = Random.Range(0, availableLayouts.Count);
                layout = availableLayouts[layoutIndex];
            }
            else
            {
                stageID = s.LevelID;
                layout = stellarData.StagesData.GetStageData(stageID).Layouts[s.LevelLayoutIndex];
            }

            dataSystem.MatchData.StageID = stageID;
            dataSystem.MatchData.StageLayout = layout.LayoutID;

            LevelSelectedAnimation.SetLevelName(layout.Name.GetLocalizedString());
            LevelSelectedAnimation.SetLevelImage(layout.RenderSprite);
            // Input is blocked before the coroutine starts, so no further navigation reaches the
            // menu while the chosen-level animation plays.
            inputSystem.BlockInput();
            StartCoroutine(StartLevel());
        }
    }

    private IEnumerator StartLevel()
    {
        UINavigator.gameObject.SetActive(false);
        LevelSelectedAnimation.gameObject.SetActive(true);
        LevelSelectedAnimation.Animator.SetTrigger("SkipDeciding");
        audioManager.PlayAnnouncerUIVOEvent(UIAnnouncerVOEvent.LevelSelected);
        // The load waits ShowChosenLevelAnimationDuration seconds, and the animator is switched
        // off before LoadLevel is called.
        yield return new WaitForSeconds(ShowChosenLevelAnimationDuration);
        LevelSelectedAnimation.Animator.enabled = false;
        sceneLoadManager.LoadLevel(dataSystem.LocalPlayers, dataSystem.MatchData.MatchNPC.StartNPC, dataSystem.MatchData.StageID, dataSystem.MatchData.StageLayout, Quantum.GameModeID.Training);
    }

    public void ReturnToPreviousScreen()
    {
        MainMenu.ChangeScreen("CharacterSelectTraining", "FromLevelSelect");
    }

    public override void Disable()
    {
        base.Disable();
        LevelSelector.SelectorUpdated -= SelectorUpdated;
    }

    #endregion
}
