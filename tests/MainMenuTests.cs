using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        private static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;

        /// <summary>From the title screen (any key, then the EULA's accept) to the online hub.</summary>
        private static void ToHub()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter");
            Assert.Equal("MainMenuHub", GameStart.Screen);
        }

        private static void AssertScreens(params (string key, string screen)[] steps)
        {
            foreach ((string key, string screen) in steps)
            {
                GameStart.Press(key);
                Assert.Equal(screen, GameStart.Screen);
                Assert.True(Player.Program.WaitReady(), screen + " was not shown");
            }
        }

        [Fact]
        public void TheTitleLeadsToTheHubWhoseTabsGoToEachScreenAndBack()
        {
            ToHub();
            AssertScreens(("E", "LocalHub"), ("E", "PracticeMenu"), ("E", "ExtrasMenu"), ("E", "SettingsMenu"),
                ("Q", "ExtrasMenu"), ("Escape", "MainMenuHub"), ("Q", "SettingsMenu"), ("E", "MainMenuHub"));
        }

        [Fact]
        public void TheEulaAndTheBasicTutorialsPromptShowTheirTitlesAndTexts()
        {
            GameStart.ToMainMenu();
            ConfirmationPopup popup = GameManager.Instance.UIManager.PopupManager.Popup;
            GameStart.Press("Enter");
            Assert.Equal(("End User License Agreement", "Accept the End User License Agreement to play online."), (popup.TitleText.text, popup.MessageText.text));
            Assert.Equal(new[] { "Yes", "No" }, popup.OptionTexts.ConvertAll(o => o.text));
            GameStart.Press("Enter", "E", "E", "Enter"); // the EULA accepted, the practice menu's training
            Assert.Equal("BasicTutorial", GameManager.Instance.UIManager.PopupManager.CurrentPopupID);
            Assert.Equal("Try the basic tutorial?", popup.TitleText.text);
            Assert.StartsWith("The basic tutorial shows", popup.MessageText.text);
        }

        [Fact]
        public void TheCreditsScrollFasterWhileDownIsHeldBackWithUpAndEndOnTheHub()
        {
            ToHub();
            AssertScreens(("Q", "SettingsMenu"), ("Q", "ExtrasMenu"), ("Down", "ExtrasMenu"), ("Enter", "CreditsScreen"));
            Transform content = ((CreditsScreen)Menu.GetMainMenuScreen("CreditsScreen")).ContentParent;
            Assert.Equal(5, content.childCount - 2); // two section titles and three role groups between the start and end sections

            float start = content.position.y;
            GameStart.Press("Wait", "Wait");
            float slow = content.position.y - start;
            Assert.True(slow > 0f, "the credits did not start scrolling");
            float before = content.position.y;
            GameStart.Press("Down:30");
            Assert.True(content.position.y - before > 2f * slow, "Down did not speed the credits up");
            before = content.position.y;
            GameStart.Press("Up:60");
            Assert.True(content.position.y < before, "Up did not rewind the credits");
            GameStart.Press("Down:120");
            Assert.Equal("MainMenuHub", GameStart.Screen);
        }

        [Fact]
        public void TheItemGlossaryShowsEachItemItsOptionsMoveTo()
        {
            ToHub();
            AssertScreens(("Q", "SettingsMenu"), ("Q", "ExtrasMenu"), ("Enter", "ItemGlossaryMenu"));
            ItemGlossaryMenu glossary = (ItemGlossaryMenu)Menu.GetMainMenuScreen("ItemGlossaryMenu");
            Assert.Equal("Rocket", glossary.ItemTitle.text);
            GameStart.Press("Down");
            Assert.Equal("Crate", glossary.ItemTitle.text);
            Assert.Equal("Dropped behind you; a runner who hits it is stunned.", glossary.ItemDescription.text);
            AssertScreens(("Escape", "ExtrasMenu"));
        }

        [Fact]
        public void TheHeadersRecentPlayersListShowsASavedPlayerWhoseOptionsOpenItsSteamProfileAndBackHidesIt()
        {
            ToHub();
            MainMenuHeader header = Menu.Header;
            OnlinePlayerList list = header.RecentPlayerList;
            // No recent player: the profile sub menu's RecentPlayers leaves the sub menu open.
            GameStart.Press("R", "Down", "Enter");
            Assert.False(list.gameObject.activeSelf);
            Assert.True(header.ProfileSubMenuAnimator.gameObject.activeSelf);

            // A player met online, saved as an online match saves it: listed after the two empty badges.
            GameManager.Instance.SaveManager.Data.AddRecentPlayer(new SavedPlayerData { ID = "76561197960265730", PlayerName = "Second", Platform = GamePlatform.Steam });
            GameStart.Press("Down", "Enter");
            Assert.True(list.gameObject.activeSelf);
            Assert.False(list.EmptyBadge.gameObject.activeSelf);
            Assert.Equal("Second", list.BadgesContainer.GetChild(2).GetComponent<PlayerListOnlineBadge>().PlayerNameText.text);
            Assert.False(list.BadgesContainer.GetChild(3).gameObject.activeSelf);

            // Its options (only its Steam profile), the profile opened in the overlay; back closes the options, then the list.
            GameStart.Press("Enter", "Enter");
            Assert.Equal(new[] { "steamid:76561197960265730" }, Steamworks.SteamTestHost.OverlayRequests);
            GameStart.Press("Escape");
            Assert.False(list.PlayerListOptionsGO.gameObject.activeSelf);
            Assert.True(list.gameObject.activeSelf);
            GameStart.Press("Escape");
            Assert.False(list.gameObject.activeSelf);
            Assert.True(header.ProfileSubMenuAnimator.gameObject.activeSelf);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void ANavigatorSkipsADisabledElementAndWrapsAroundBothWays()
        {
            ToHub();
            AssertScreens(("Q", "SettingsMenu"), ("Q", "ExtrasMenu"), ("Enter", "ItemGlossaryMenu"));
            ItemGlossaryMenu glossary = (ItemGlossaryMenu)Menu.GetMainMenuScreen("ItemGlossaryMenu");
            glossary.Options[1].Enabled = false;
            GameStart.Press("Down");
            Assert.Equal("Golden Hook", glossary.ItemTitle.text);
            GameStart.Press("Down");
            Assert.Equal("Rocket", glossary.ItemTitle.text);
            GameStart.Press("Up");
            Assert.Equal("Golden Hook", glossary.ItemTitle.text);
            GameStart.Press("Up");
            Assert.Equal("Rocket", glossary.ItemTitle.text);
        }
    }
}
