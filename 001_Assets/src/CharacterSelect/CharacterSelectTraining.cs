/*
 * Runs the practice-mode character select. Load sets practice texts and a default local player.
 * Selector updates switch a ready-to-start flag and its banner. Start, Select on Switch, or
 * SelectStart processes the selectors and opens the training level select.
 */
using Quantum;
using UnityEngine;

public class CharacterSelectTraining : CharacterSelectBase
{
    public GameObject StartBanner;
    public override void Load()
    {
        base.Load();
        MainMenu.CharacterSelectStreetTexts.AssignPracticeTexts();
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();
        GameManager.Instance.SetDefaultLocalPlayer(false);
    }
    public override void Show()
    {
        base.Show();
        CharacterSelector.SelectorUpdated += SelectorUpdated;
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();          
        // While ready, Cancel on any enabled human selector's device clears its ready state and
        // sends it back to the runner menu.
        if (ReadyToStart)
        {             
            foreach(CharacterSelector selector in SelectorsManager.Selectors)
            {
                if(selector.Enabled && selector.IsCPU == false)
                {
                    if (inputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Cancel))
                    {
                        selector.SetReady(false);
                        selector.SetLocation(CharacterSelectorLocation.RunnerMenu);                            
                    }
                }
            }                
        }
               
        // On both Switch platforms, Select is accepted in addition to Start.
        bool isSwitch = (platformSystem.Platform == GamePlatform.Switch || platformSystem.Platform == GamePlatform.Switch2);
        bool selectPressedOnSwitch = isSwitch && inputSystem.GetUIInputDown(UIKey.Select);
         
        if (ReadyToStart && (inputSystem.GetUIInputDown(UIKey.Start) || selectPressedOnSwitch))
        {
            ProcessSelectors();
            MainMenu.ChangeScreen("LevelSelectTraining", "FromCharacterSelect");
        }
    }

    public void SelectStart()
    {
        ProcessSelectors();
        MainMenu.ChangeScreen("LevelSelectTraining", "FromCharacterSelect");
    }

    private void SelectorUpdated(CharacterSelector updatedSelector)
    {
        if (!ScreenActive)
        {
            return;
        }

        // The flag follows the latest updated selector. Any ready update sets it, showing the
        // banner and playing the start sound. Any not-ready update clears it, even if other
        // selectors are still ready.
        if (!ReadyToStart && updatedSelector.Ready)
        {
            ReadyToStart = true;
            StartBanner.SetActive(true);
            audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CharSelectStart");
        }
        else if (ReadyToStart && !updatedSelector.Ready)
        {
            StartBanner.SetActive(false);
            ReadyToStart = false;
        }
    }


    /// <summary>
    /// Back runs ProcessSelectors just as the forward path does, then goes to PracticeMenu.
    /// </summary>
    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        ProcessSelectors();
        PlayBackSound();
        MainMenu.ChangeScreen("PracticeMenu");
    }

    public override void Disable()
    {
        base.Disable();
        CharacterSelector.SelectorUpdated -= SelectorUpdated;
    }
}
