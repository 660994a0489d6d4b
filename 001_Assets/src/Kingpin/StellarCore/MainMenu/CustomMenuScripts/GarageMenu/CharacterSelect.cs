/*
 * Runs the local versus character select screen. Show subscribes to device and selector events and
 * deactivates active devices that no enabled selector uses. A newly activated device gets a player
 * index and selector, taking a CPU's slot if needed, and a disconnected device loses its selector.
 * Selector updates toggle the ready state and start banner, and UpdateScreen polls for cancel and
 * start. SelectStart either builds one human plus seven CPUs or processes the selectors, then goes
 * to LevelSelect. Disable removes the handlers Show added.
 */
using System.Collections.Generic;
using System.Linq;
using Quantum;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect : CharacterSelectBase
{
    public GameObject StartBanner;
    public TMP_Text startText;
    public TMP_Text startTextShadow;
    public RectTransform startGroup;
    /// <summary>
    /// When set, SelectStart skips ProcessSelectors and builds the match from the first enabled
    /// human selector plus seven random CPUs.
    /// </summary>
    public bool Force8LocalPlayers { get; set; }

    public override void Show()
    {
        base.Show();
        MainMenu.CharacterSelectStreetTexts.AssignLocalVersusTexts();
        StartBanner.SetActive(false);

        // Reconnecting uses the same handler as activating. All of these subscriptions are removed
        // in Disable.
        StellarInputSystem.InputDeviceActivated += OnInputDeviceActivated;
        StellarInputSystem.InputDeviceReconnected += OnInputDeviceActivated;
        StellarInputSystem.InputDeviceDisconnected += InputDeviceDisconnected;

        CharacterSelector.SelectorUpdated += SelectorUpdated;

        // Freed devices must activate again, raising InputDeviceActivated, before they can join.
        DeactivateUnusedInputDevices();
    }

    private void DeactivateUnusedInputDevices()
    {
        foreach (var inputDevice in inputSystem.InputDevices)
        {
            if (inputDevice.Active)
            {
                var availableSelectors = false;

                foreach (var selector in SelectorsManager.Selectors)
                {
                    if (selector.Enabled && selector.InputDeviceIndex == inputDevice.DeviceIndex)
                    {
                        availableSelectors = true;
                        break;
                    }
                }

                if (!availableSelectors)
                {
                    inputSystem.DeactivateInputDevice(inputDevice.DeviceIndex);
                }
            }
        }
    }

    private void OnInputDeviceActivated(int inputDeviceIndex)
    {
        // A device that already owns a selector is ignored, so repeated activations don't create
        // duplicate players.
        if (SelectorsManager.InputDeviceIndexAlreadyOnUse(inputDeviceIndex))
        {
            return;
        }

        // RemoveCPUSelector is tried only when no unused selector exists. If that frees nothing
        // either, the device is deactivated again.
        if (SelectorsManager.GetUnusedSelector() == null && !SelectorsManager.RemoveCPUSelector())
        {
            inputSystem.DeactivateInputDevice(inputDeviceIndex);
            return;
        }

        // The player's input data is registered before the selector is created for that player
        // index.
        var playerIndex = inputSystem.GeneratePlayerIndex();

        inputSystem.AddPlayerInputData(playerIndex, inputDeviceIndex);

        var characterID = SelectorsManager.GetUnusedCharacterID();

        SelectorsManager.CreatePlayerSelector(playerIndex, inputDeviceIndex, characterID);
    }

    private void InputDeviceDisconnected(int inputDeviceIndex)
    {
        var playerIndex = inputSystem.GetPlayerIndex(inputDeviceIndex);

        CharacterSelector playerSelector = SelectorsManager.GetPlayerDefaultSelector(playerIndex);
        // If the player has no default selector, the null-conditional call does nothing.
        playerSelector?.RemoveSelector();
    }

    private void SelectorUpdated(CharacterSelector updatedSelector)
    {
        // Events that arrive while the screen is inactive are ignored.
        if (!ScreenActive)
            return;

        var readyToStart = SelectorsManager.AreAllSelectorsReady();

        // Acts only when the ready state changes. Going from not ready to ready shows the banner
        // and plays the sound once; going back hides it; an update with no change does nothing.
        if (!ReadyToStart & readyToStart)
        {
            ReadyToStart = true;
            StartBanner.SetActive(true);
            startText.ForceMeshUpdate();
            startTextShadow.ForceMeshUpdate();
            //Fix for banner not fitting the text
            LayoutRebuilder.ForceRebuildLayoutImmediate(startGroup);
            audioSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CharSelectStart");
        }
        else if (ReadyToStart && !readyToStart)
        {
            StartBanner.SetActive(false);
            ReadyToStart = false;
        }

    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (ReadyToStart)
        {
            foreach (var selector in SelectorsManager.Selectors)
            {
                // Only player 0's human selector can back out this way, and not while a CPU is
                // being edited.
                if (selector.Enabled
                    && !selector.IsCPU
                    && inputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Cancel)
                    && selector.PlayerIndex == 0
                    && !EditingCPU)
                {
                    selector.SetReady(false);
                    selector.SetLocation(CharacterSelectorLocation.RunnerMenu);
                }
            }
        }

        bool isSwitch = platformSystem.Platform == GamePlatform.Switch || platformSystem.Platform == GamePlatform.Switch2;
        // On Switch platforms, Select also starts the match.
        bool selectStartSwitch = isSwitch && inputSystem.GetUIInputDown(UIKey.Select);

        if (ReadyToStart && (inputSystem.GetUIInputDown(UIKey.Start) || selectStartSwitch))
        {
            SelectStart();
        }
    }

    public void SelectStart()
    {
        if (Force8LocalPlayers)
        {
            // Clears local players, NPC spawns and input data before rebuilding them from the
            // selectors.
            dataSystem.LocalPlayers.Clear();
            dataSystem.MatchData.MatchNPC.StartNPC.Clear();
            inputSystem.PlayersInputData.Clear();
            foreach (var selector in SelectorsManager.Selectors)
            {
                if (selector.Enabled && !selector.IsCPU)
                {
                    var player = new StellarPlayer();

                    player.PlayerIndex = selector.PlayerIndex;
                    player.SetNickname(selector.Nickname);
                    player.AddCharacter(selector.CharacterID, selector.CharacterCostume);
                    dataSystem.LocalPlayers.Add(player);
                    inputSystem.AddPlayerInputData(selector.PlayerIndex, selector.InputDeviceIndex, selector.PlayerProfileIndex);
                    // The break keeps only the first enabled human selector as a player.
                    break;
                }
            }

            // Seven CPU spawns; with the single human this makes eight fighters.
            for (int i = 0; i < 7; i++)
            {
                // Candidates are active characters that are also unlocked. Picks are made with
                // replacement, so CPUs can repeat a character.
                var activeCharacterList = uiManager.MainMenuData.GetActiveCharacters();
                var detailList = stellarData.CharactersDetails.Characters.FindAll(x => !x.Locked);
                var availableCharactersForCpu = new List<HashString>();

                foreach (var character in activeCharacterList)
                {
                    if (detailList.Any(x => x.CharacterID == character.Hash))
                    {
                        availableCharactersForCpu.Add(character);
                    }
                }

                var randomCharacterIndex = UnityEngine.Random.Range(0, availableCharactersForCpu.Count);

                var characterSpawn = new CharacterSpawnData();
                characterSpawn.CharacterID = availableCharactersForCpu[randomCharacterIndex];
                characterSpawn.Costume = 0;
                // Every forced CPU gets the same fixed costume and difficulty values.
                characterSpawn.Difficulty = 2;

                dataSystem.MatchData.MatchNPC.StartNPC.Add(characterSpawn);
            }
        }
        else
        {
            ProcessSelectors();
        }

        MainMenu.ChangeScreen("LevelSelect", "FromCharacterSelect");
    }

    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        // Going back also processes the selectors before switching to LocalHub.
        ProcessSelectors();
        PlayBackSound();

        MainMenu.ChangeScreen("LocalHub", "FromCharacterSelect");
    }

    public override void Disable()
    {
        base.Disable();

        StellarInputSystem.InputDeviceReconnected -= OnInputDeviceActivated;
        StellarInputSystem.InputDeviceActivated -= OnInputDeviceActivated;
        StellarInputSystem.InputDeviceDisconnected -= InputDeviceDisconnected;

        CharacterSelector.SelectorUpdated -= SelectorUpdated;
    }
}
