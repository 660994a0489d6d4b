using Quantum;
using Tests.Support;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests
{
    public class InputProfileTests
    {
        private static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;
        private static SaveData Data => GameManager.Instance.SaveManager.Data;
        private static StellarInputSystem Input => StellarManager.Instance.InputSystem;
        private static InputProfileScreen Screen => (InputProfileScreen)Menu.GetMainMenuScreen("InputProfile");
        private static Key Bound(InputFlag input) => ((StellarPCKeyboard)Input.GetPlayerInputDevice(0)).CurrentInputMapping.GetGameplayInput(input).Key;

        /// <summary>From the title screen (Enter, then Enter accepts the EULA): the hub's settings tab, then Controls.</summary>
        private static void OpenInputProfiles()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E", "E", "E", "E", "Down", "Down", "Down", "Down", "Enter");
            Assert.True(Screen.InputProfileSelectSubMenu.Active);
        }

        [Fact]
        public void AProfileIsCreatedReboundUsedInTheMenusAndDeleted()
        {
            OpenInputProfiles();
            // New profile, its first gameplay input (AbilityOne, X by default), V, then Start (Space) applies.
            GameStart.Press("Enter", "Enter", "V", "Space");

            Assert.Equal("Profile 1", Data.Profiles[0].ProfileName);
            Assert.Equal(Key.V, Data.Profiles[0].KeyboardInputMapping.GetGameplayInput(InputFlag.AbilityOne).Key);
            Assert.True(Screen.EditInputProfileMenu.Active);
            Assert.Equal(Key.V, Bound(InputFlag.AbilityOne));
            Assert.Equal("KeyIconV", StellarManager.Instance.UISystem.IconsManager.GetGameplayIcon(InputFlag.AbilityOne, 0).name);

            // Back to the list, Delete, the profile, Confirm.
            GameStart.Press("Escape", "Down", "Enter", "Enter", "Enter");

            Assert.Empty(Data.Profiles);
            Assert.Equal(-1, Data.DefaultProfile);
            Assert.True(Screen.InputProfileSelectSubMenu.Active);
            Assert.Equal(Key.X, Bound(InputFlag.AbilityOne));
        }

        [Fact]
        public void AKeyBoundToAnotherInputIsTakenFromIt()
        {
            OpenInputProfiles();
            // AbilityOne gets C, which Special had.
            GameStart.Press("Enter", "Enter", "C", "Space");

            KeyboardInputMapping mapping = Data.Profiles[0].KeyboardInputMapping;
            Assert.Equal(Key.C, mapping.GetGameplayInput(InputFlag.AbilityOne).Key);
            Assert.Equal(Key.None, mapping.GetGameplayInput(InputFlag.Special).Key);
            Assert.True(Screen.EditInputProfileMenu.InputOptions[1].WarningSegment.activeSelf);
        }

        [Fact]
        public void TheDefaultProfileCannotBeDeleted()
        {
            OpenInputProfiles();
            Screen.InputProfileSelectSubMenu.ProfileNavigator.SetCurrentIndex(1);
            GameStart.Press("Enter");

            Assert.False(Screen.InputProfileSelectSubMenu.DeleteProfileOption.Enabled);
            Assert.False(Screen.DeleteInputProfileMenu.Active);
            Assert.True(Screen.InputProfileSelectSubMenu.Active);
        }
    }
}
