using System;
using System.Linq;
using Player;
using Quantum;
using Tests.Support;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests
{
    public class MenuPartsTests
    {
        private static CharacterSelector Selector0 => GameManager.Instance.UIManager.MainMenu.CurrentCharacterSelect.SelectorsManager.Selectors[0];
        private static SaveData Data => GameManager.Instance.SaveManager.Data;
        private static Key Bound(InputFlag input) => ((StellarPCKeyboard)StellarManager.Instance.InputSystem.GetPlayerInputDevice(0)).CurrentInputMapping.GetGameplayInput(input).Key;

        /// <summary>The options that a selector's sub menu shows, by their texts.</summary>
        private static string[] Options<T>() where T : CharacterSelectSubPanel
        {
            T menu = Selector0.Panel.GetComponentInChildren<T>();
            Assert.NotNull(menu);
            return menu.UINavigator.Elements.Select(e => e.Element).Where(e => e.Enabled).Select(e => e.GetComponentInChildren<TMPro.TMP_Text>().text).ToArray();
        }

        /// <summary>From the title through the hub's settings, Controls: a new profile whose first input (AbilityOne) is V;
        /// then back to the local tab and into character select.</summary>
        private static void ToCharacterSelectWithAProfile()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E", "E", "E", "E", "Down", "Down", "Down", "Down", "Enter", "Enter", "Enter", "V", "Space", "Escape", "Escape", "Q", "Q", "Q");
            ToCharacterSelect();
        }

        /// <summary>From the local hub, its first option past the basic tutorial's prompt (No).</summary>
        private static void ToCharacterSelect()
        {
            GameStart.Press("Enter", "Right", "Enter");
            Assert.Equal("CharacterSelect", GameStart.Screen);
        }

        /// <summary>Adds a CPU on the right of the ready player: difficulty 3, its first runner.</summary>
        private static void AddCPU()
        {
            GameStart.Press("Right", "Enter", "Down", "Down", "Enter", "Enter");
        }

        /// <summary>Starts from character select and picks the level; runs until the race starts.</summary>
        private static void StartRace()
        {
            GameStart.Press("Space", "Right", "Enter");
            Assert.True(EngineHost.RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.IsRunning
                && GameManager.Instance.UIManager.MatchHUD != null && GameManager.Instance.UIManager.MatchHUD.MatchInputEnabled, 1800), "The race did not start");
        }

        private static void InMatch(Action test)
        {
            try
            {
                test();
            }
            finally
            {
                InputHost.ReleaseAll();
                QuantumRunner.ShutdownAll();
            }
        }

        [Fact]
        public void ASavedInputProfileChosenInCharacterSelectIsPlayer1sMappingInTheRace() => InMatch(() =>
        {
            ToCharacterSelectWithAProfile();
            GameStart.Press("Enter");
            AddCPU();
            GameStart.Press("Left", "Tab", "Down", "Down", "Enter"); // back to the player's selector, Edit, Controls
            Assert.Equal(new[] { "Default", "Profile 1" }, Options<CharacterSelectControlsMenu>());
            Assert.Equal(Key.X, Bound(InputFlag.AbilityOne));

            GameStart.Press("Down", "Enter");
            Assert.Equal("Profile 1", Selector0.PlayerNameText.text);
            StartRace();

            Assert.Equal(0, StellarManager.Instance.InputSystem.GetPlayerProfile(0));
            InputHost.Hold(Key.V);
            EngineHost.RunFrames(5);
            Assert.Equal(InputFlag.AbilityOne, QuantumInput.Of(QuantumRunner.Default.Game.Frames.Verified, 0).InputFlag);
        });

        [Fact]
        public void ACostumeChosenFromTheCostumeMenuIsTheRunnersInTheRace() => InMatch(() =>
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E");
            ToCharacterSelect();
            GameStart.Press("Enter", "Tab", "Down", "Enter"); // the runner, Edit, Costume
            Assert.Equal(new[] { "Classic", "Gold" }, Options<CharacterSelectCostumeMenu>());

            GameStart.Press("Down", "Enter");
            Assert.Equal((1, CharacterSelectorLocation.Ready), (Selector0.CharacterCostume, Selector0.Location));
            AddCPU();
            StartRace();

            Assert.Equal(1, StellarManager.Instance.DataSystem.LocalPlayers.Single().Characters[0].Costume);
        });

        [Fact]
        public void TheMusicVolumeChangedFromThePauseMenuAppliesAtOnceAndIsKeptAfterARestart() => InMatch(() =>
        {
            string data = GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E");
            ToCharacterSelect();
            GameStart.Press("Enter");
            AddCPU();
            StartRace();
            RegularPauseMenu pause = (RegularPauseMenu)GameManager.Instance.UIManager.MatchHUD.PauseMenu;

            GameStart.Press("Escape", "Down", "Down", "Down", "Enter", "Q", "Q", "Down"); // Settings; tabs Graphics, Audio, Game; Music
            Assert.Equal(SettingsSubPanelID.Audio, pause.GetComponentsInChildren<SettingsSubPanel>().Single(p => p.gameObject.activeSelf).ID);
            Assert.True(GameStart.Saving(() => GameStart.Press("Left:30")));
            Assert.Equal(0.5f, GameManager.Instance.AudioManager.StellarSystem.GetBusVolume("Music"), 2);

            GameStart.Press("Escape"); // back to the pause menu, which the next Escape leaves
            Assert.True(pause.PauseActive);
            GameStart.Press("Escape");
            Assert.False(pause.PauseActive);
            QuantumRunner.ShutdownAll();

            GameStart.ToMainMenu(data);
            Assert.Equal(0.5f, Data.MusicVolume, 2);
            Assert.Equal(0.5f, GameManager.Instance.AudioManager.StellarSystem.GetBusVolume("Music"), 2);
        });

        [Fact]
        public void ThePlayer1ProfileChosenIsKeptWhenReadyAgainAndDefaultBringsBackTheDefaultKeys()
        {
            ToCharacterSelectWithAProfile();
            GameStart.Press("Enter", "Tab", "Down", "Down", "Enter", "Down", "Enter");
            Assert.Equal(0, Data.DefaultProfile);

            GameStart.Press("Escape", "Enter", "Enter"); // back to Edit, Runner, the same runner: ready again
            Assert.True(Selector0.Ready);
            Assert.Equal(Key.V, Bound(InputFlag.AbilityOne));

            GameStart.Press("Tab", "Down", "Down", "Enter", "Enter");
            Assert.Equal(-1, Data.DefaultProfile);
            Assert.Equal(Key.X, Bound(InputFlag.AbilityOne));
        }

        [Fact]
        public void ALockedCostumeIsLeftOutOfTheCostumeMenuUntilUnlocked()
        {
            GameStart.ToMainMenu();
            CharacterCostumeData gold = StellarManager.Instance.Data.CharactersDetails.GetCharacterDetails(new HashString("SpeedRunner").Hash).Costumes[1];
            HashString skin = new HashString("SpeedRunnerGold");
            try
            {
                gold.UnlockableID = skin.Hash;
                GameStart.Press("Enter", "Enter", "E");
                ToCharacterSelect();
                GameStart.Press("Enter", "R");
                Assert.Equal(0, Selector0.CharacterCostume);

                GameStart.Press("Tab", "Down", "Enter");
                Assert.Equal(new[] { "Classic" }, Options<CharacterSelectCostumeMenu>());

                Data.Unlockables.Add(new Unlockable { UnlockableID = skin, Type = UnlockableType.Skins });
                GameStart.Press("Escape", "Down", "Enter");
                Assert.Equal(new[] { "Classic", "Gold" }, Options<CharacterSelectCostumeMenu>());
            }
            finally
            {
                gold.UnlockableID = 0;
            }
        }
    }
}
