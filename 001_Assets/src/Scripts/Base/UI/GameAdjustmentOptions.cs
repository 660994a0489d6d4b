/*
 * Training-mode options page in the pause menu for infinite boost, game speed and frame stepping.
 * Init fills the three selectors, Show moves them to the stored values, and the change handlers
 * write each choice back into the properties. ApplyGeneralOptions turns frame stepping on or off
 * in the local time system, then sends speed and boost to the simulation as one command.
 * ResetToDefaults restores the defaults and applies them through ApplyGeneralOptions, and both
 * methods do nothing outside Training.
 */
using Photon.Deterministic;
using Quantum;
using System.Collections.Generic;
using UnityEngine.Localization;
using UnityEngine;

public class GameAdjustmentOptions : PauseSubMenu
{
    [Quantum.Inspector.Header("References")]
    public StellarSelectorOption InfiniteBoostSelector;
    public StellarSelectorOption GameSpeedSelector;
    public StellarSelectorOption FrameByFrameSelector;

    public LocalizedString YesString;
    public LocalizedString NoString;
    
    public bool IsInfiniteBoostActive { get; set; }
    public FP GameSpeed { get; set; } = FP._1;
    /// <summary>
    /// Kept paired with GameSpeed, because index 2 in gameSpeeds is FP._1.
    /// </summary>
    public int GameSpeedIndex { get; set; } = 2;
    public bool IsFrameByFrameActive { get; set; }

    /// <summary>
    /// A selector option index maps straight into this array, so option 3 gives speed 1.5;
    /// reordering it changes labels and values together.
    /// </summary>
    FP[] gameSpeeds = new FP[] { FP._0_25, FP._0_50, FP._1, FP._1_50, FP._2 };

    public override void Init(PauseMenu pauseMenu)
    {
        base.Init(pauseMenu);

        var gameSpeedStrings = new List<string>();

        for(int i = 0; i < gameSpeeds.Length; i++)
        {
            gameSpeedStrings.Add(gameSpeeds[i].ToString() + "x");
        }

        GameSpeedSelector.SetOptions(gameSpeedStrings, false);

        // No comes first and Yes second, so index 1 means true for both selectors, matching the
        // option == 1 checks and the ?1:0 in Show.
        var boolStrings = new List<string>() { NoString.GetLocalizedString(), YesString.GetLocalizedString() };

        InfiniteBoostSelector.SetOptions(boolStrings, false);
        FrameByFrameSelector.SetOptions(boolStrings, false);
    }

    public override void Show(bool inmediate = false)
    {
        base.Show(inmediate);

        InfiniteBoostSelector.SetDefaultOption(IsInfiniteBoostActive ? 1 : 0, true);
        GameSpeedSelector.SetDefaultOption(GameSpeedIndex, true);
        FrameByFrameSelector.SetDefaultOption(IsFrameByFrameActive ? 1 : 0, true);
    }

    public void OnInfiniteBoostChange(int option)
    {
        IsInfiniteBoostActive = option == 1;
    }

    public void OnGameSpeedChange(int option)
    {
        GameSpeedIndex = option;
        // An option outside 0 to 4 throws here.
        GameSpeed = gameSpeeds[option];
    }

    public void OnFrameByFrameChange(int option)
    {
        IsFrameByFrameActive = option == 1;
    }

    public void ResetToDefaults()
    {
        if(stellarGameModeSystem.CurrentGameModeID != GameModeID.Training)
        {
            return;
        }

        IsInfiniteBoostActive = false;
        IsFrameByFrameActive = false;
        GameSpeed = FP._1;
        GameSpeedIndex = 2;

        ApplyGeneralOptions();
    }

    public void ApplyGeneralOptions()
    {
        if (stellarGameModeSystem.CurrentGameModeID != GameModeID.Training)
        {
            return;
        }

        if (IsFrameByFrameActive)
        {
            stellarGameTimeSystem.EnableFrameByFrame();
        }
        else
        {
            stellarGameTimeSystem.DisableFrameByFrame();
        }

        // Frame stepping is applied locally above, so the command carries only speed and boost,
        // with the ghost always off.
        var applyGeneralOptions = new CommandApplyGameModifierOptions()
        {
            GameSpeed = GameSpeed,
            IsInfiniteBoostActive = IsInfiniteBoostActive,            
            IsPersonalBestGhostActive = false
        };
        stellarSimulationSystem.SendCommand(applyGeneralOptions);
    }
}
