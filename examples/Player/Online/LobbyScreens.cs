// The online screens before a lobby, added to the "MainMenu" scene: the mode select of the hub's mode option
// ("OnlineModeSelect": quick match, ranked, custom match, tournament, ranked 1v1, 8 players, playground; its world part
// shows the ranked standing), the custom-match menu ("LobbyMenu": the online
// hub screen, which signs in, connects and makes online active, with its create / public / private options), the lobby
// creation settings ("CreateLobbyMenu"), the private-lobby code entry ("JoinPrivateLobby") and the public lobby list
// ("LobbyList"); and the main menu's leaning header, which these screens label. The log prints the section labels and
// each listed lobby's name and players.
using Player.Menus;
using Player.Start;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace Player.Online
{
    public static class LobbyScreens
    {
        public const int LobbyListSlots = 4;

        public static void Register()
        {
            // The messages of the online alerts (PopupManager.ShowAlert by ID)
            LocalizationSettings.RegisterStringTable("en", "Alerts", new Dictionary<string, string>
            {
                { "ErrorLobbyUnavailable_Title", "Lobby unavailable" }, { "ErrorLobbyUnavailable", "No lobby has this code, or it can't be joined now." },
                { "ErrorLobbyFull_Title", "Lobby full" }, { "ErrorLobbyFull", "The lobby is full." },
                { "ErrorJoiningLobby_Title", "Lobby unavailable" }, { "ErrorJoiningLobby", "The lobby could not be joined." },
                { "ErrorJoiningTournament_Title", "Tournament unavailable" }, { "ErrorJoiningTournament", "The tournament could not be joined." },
                { "tournament_over_popup", "You are out of the tournament: watch its other matches, or go back to the main menu." }
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                global::MainMenu mainMenu = root.GetComponent<global::MainMenu>();
                Parts.MenuLog log = Parts.Log(root);
                log.Watched.Add(mainMenu.LeaningHeader.SectionLabels[0]);
                Transform screens = MainMenuScene.Screens(root);
                ModeSelect(screens, log);
                PracticeMenuWorld practice = root.GetComponentInChildren<PracticeMenuWorld>(true);
                // The hub's quick match asks to try the tutorial first, as the custom-match menu does
                root.GetComponentInChildren<MainMenuLobbyManager>(true).PracticeMenu = practice;
                HubBadges(root.GetComponentInChildren<BadgesPanel>(true), log);
                LobbyMenu(screens, practice);
                CreateLobbyMenu(screens);
                JoinPrivateLobby(screens);
                LobbyList(screens, log);
            });
        }

        public static LocalizedString Text(string text) => new LocalizedString("Online", text);

        /// <summary>The hub's badges of the players in the quick-match lobby, four, and eight in a grid for the 8-player
        /// quick play (the log prints their names and count).</summary>
        private static void HubBadges(BadgesPanel badges, Parts.MenuLog log)
        {
            HubBadges(badges, badges.Badges, 4, log);
            HubBadges(badges, badges.Badges8Players, 8, log);
            log.Watched.Add(badges.PlayerCount);
        }

        private static void HubBadges(BadgesPanel badges, Transform container, int count, Parts.MenuLog log)
        {
            badges.UINavigator.ElementsContainers.Add(container.gameObject);
            for (int i = 0; i < count; i++)
            {
                MainMenuPlayerBadge badge = Build.Ui<UINavigationElement>("Badge" + i, container).With<MainMenuPlayerBadge>();
                badge.gameObject.SetActive(false);
                OnlineBadgeElement element = badge.OnlineBadgeElements = badge.With<OnlineBadgeElement>();
                element.PlayerNameText = Build.Text("PlayerName", badge.transform);
                element.PlayerNameTextShadow = Build.Text("PlayerNameShadow", badge.transform);
                element.TitleText = Build.Text("Title", badge.transform);
                element.TitleTextShadow = Build.Text("TitleShadow", badge.transform);
                element.Background = Build.Image("Background", badge.transform);
                element.PlayerIcon = badge.PlayerIcon = Build.Image("PlayerIcon", badge.transform);
                badge.RankImage = Build.Image("RankImage", badge.transform);
                log.Watched.Add(element.PlayerNameText);
            }
        }

        private static void ModeSelect(Transform screens, Parts.MenuLog log)
        {
            OnlineModeSelect screen = MainMenuScene.Screen<OnlineModeSelect>("OnlineModeSelect", screens);
            Transform panel = screen.GetPanel().transform;
            screen.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, 1);
            screen.UINavigator = Build.Navigator("Modes", panel);
            screen.UINavigatorNo8PlayerOption = Build.Navigator("ModesNo8Players", panel);
            ModeOption(screen.UINavigator, "Quick match", screen.SelectQuickMatch);
            ModeOption(screen.UINavigator, "Ranked", screen.SelectRanked);
            ModeOption(screen.UINavigator, "Custom match", screen.SelectCustomMatch);
            ModeOption(screen.UINavigator, "Tournament", screen.SelectTournamentMode);
            ModeOption(screen.UINavigator, "Ranked 1v1", screen.SelectRanked1v1);
            ModeOption(screen.UINavigator, "8 players", screen.Select8PlayersMode);
            ModeOption(screen.UINavigator, "Playground", screen.SelectPlaygroundMode);
            // Its world part: the player's ranked standing; its options are the screen's
            OnlineModeSelectWorld world = Build.Ui<OnlineModeSelectWorld>("OnlineModeSelectWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.Navigator = screen.UINavigator;
            world.RankText = Build.Text("RankText", world.transform);
            world.RankProgressText = Build.Text("RankProgressText", world.transform);
            log.Watched.AddRange(new[] { world.RankText, world.RankProgressText });
        }

        private static void ModeOption(UINavigator navigator, string name, UnityAction selected)
        {
            OnlineModeOption option = Build.Element<OnlineModeOption>(name, navigator, selected);
            option.ModeName = Text(name);
            option.ModeNameText = Build.Text("ModeName", option.transform);
            option.ModeNameShadow = Build.Text("ModeNameShadow", option.transform);
            option.ModeDescriptionText = Build.Text("ModeDescription", option.transform);
            option.RectTransformAutoRebuild = Build.Ui<RectTransformAutoRebuild>("Labels", option.transform);
            option.HighlightRef = option.GetComponent<RectTransform>();
        }

        private static void LobbyMenu(Transform screens, PracticeMenuWorld practice)
        {
            OnlineHub screen = MainMenuScene.Screen<OnlineHub>("LobbyMenu", screens);
            LobbyMenuWorld world = Build.Ui<LobbyMenuWorld>("LobbyMenuWorld", screen.transform);
            world.Animator = world.With<Animator>();
            world.CustomLobbyString = Text("Custom match");
            world.PracticeMenu = practice;
            screen.WorldUI = world;
            OnlineModeDisplay display = Build.Ui<OnlineModeDisplay>("ModeDisplay", world.transform);
            display.ModeNameText = Build.Text("ModeName", display.transform);
            display.ModeNameDescription = Build.Text("ModeDescription", display.transform);
            UINavigator options = Build.Navigator("Options", world.transform);
            options.CancelEvent.AddListener(world.ReturnToPreviousScreen);
            MenuOption(world, options, display, "Create lobby", world.SelectCreateLobby);
            MenuOption(world, options, display, "Public lobbies", world.SelectEnterPublicLobby);
            MenuOption(world, options, display, "Private lobby", world.SelectEnterPrivateLobby);
        }

        private static void MenuOption(LobbyMenuWorld world, UINavigator options, OnlineModeDisplay display, string name, UnityAction selected)
        {
            OnlineMenuOption option = Build.Element<OnlineMenuOption>(name, options, selected);
            option.ModeName = Text(name);
            option.ModeNameText = Build.Text("ModeName", option.transform);
            option.ModeDisplay = display;
            world.OnlineMenuOptions.Add(option);
        }

        private static void CreateLobbyMenu(Transform screens)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("CreateLobbyMenu", screens);
            CreateLobbyMenuWorld world = Build.Ui<CreateLobbyMenuWorld>("CreateLobbyWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.YesString = Text("Yes");
            world.NoString = Text("No");
            world.NoCPUsString = Text("None");
            world.FillCPUsString = Text("Fill");
            world.GameModes = new[] { new LobbyGameModeData { GameModeName = Text("Race"), GameModeID = Quantum.GameModeID.Race } };
            world.SettingsPanelAnimator = Build.Add<Animator>("SettingsPanel", world.transform, false);
            world.SettingsTitleText = Build.Text("SettingsTitle", world.SettingsPanelAnimator.transform);
            UINavigator settings = world.SettingsUINavigator = Build.Navigator("Settings", world.SettingsPanelAnimator.transform);
            world.PrivateLobby = Selector("Private", settings, world.SetPublicLobby);
            world.PlayerLimitSelector = Selector("PlayerLimit", settings, world.PlayerLimitChanged);
            world.GameModeSelector = Selector("GameMode", settings, world.SetGameMode);
            world.CPUsSelector = Selector("CPUs", settings, world.CPUsOptionChanged);
            world.CPUsDifficultySelector = Selector("CPUsDifficulty", settings, world.CPUsDifficultyOptionChanged);
        }

        private static StellarSelectorOption Selector(string name, UINavigator navigator, UnityAction<int> changed)
        {
            StellarSelectorOption selector = Build.Element<StellarSelectorOption>(name, navigator);
            selector.ValueText = Build.Text("Value", selector.transform);
            Build.Field<StellarSelectorOption.InteractEventClass>(selector, "OnSelectorChangeValue").AddListener(changed);
            return selector;
        }

        private static void JoinPrivateLobby(Transform screens)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("JoinPrivateLobby", screens);
            JoinPrivateLobbyWorld world = Build.Ui<JoinPrivateLobbyWorld>("JoinPrivateLobbyWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.PrivateLobbiesString = Text("Private lobby");
            world.ErrorLobbyFullString = Text("The lobby is full");
            world.UINavigator = Build.Navigator("Options", world.transform);
            UINavigationElement codeElement = Build.Element<UINavigationElement>("Code", world.UINavigator);
            world.PasswordInputField = codeElement.With<StellarInputField>();
            world.PasswordInputField.InputField = Build.Ui<TMP_InputField>("InputField", codeElement.transform);
            world.PasswordInputField.InputField.textComponent = Build.Text("Text", world.PasswordInputField.InputField.transform);
        }

        private static void LobbyList(Transform screens, Parts.MenuLog log)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("LobbyList", screens);
            LobbyListWorld world = Build.Ui<LobbyListWorld>("LobbyListWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.LobbyNameString = Text("{0}'s lobby");
            world.PublicLobbiesString = Text("Public lobbies");
            world.ErrorLobbyFullString = Text("The lobby is full");
            world.LobbyListPanel = Build.Object("LobbyListPanel", world.transform, false);
            world.NoLobbiesPanel = Build.Text("NoLobbiesPanel", world.transform, "No lobbies").gameObject;
            world.NoLobbiesPanel.SetActive(false);
            world.ScrollBar = Build.Object("ScrollBar", world.LobbyListPanel.transform, false);
            world.UINavigator = Build.Navigator("Lobbies", world.LobbyListPanel.transform);
            world.LobbyOptions = world.UINavigator.transform;
            for (int i = 0; i < LobbyListSlots; i++)
            {
                LobbyOption option = Build.Element<LobbyOption>("Lobby" + i, world.UINavigator);
                option.SelectionEvent.AddListener(option.SelectOption);
                option.LobbyNameText = Build.Text("LobbyName", option.transform);
                option.PlayersAmountText = Build.Text("PlayersAmount", option.transform);
                option.CPUsContainer = Build.Object("CPUs", option.transform, false);
                option.CPUsDifficultyBackground = Build.Image("CPUsDifficultyBackground", option.CPUsContainer.transform);
                option.CPUsDifficultyText = Build.Ui<TextProxy>("CPUsDifficulty", option.CPUsContainer.transform);
                log.Watched.Add(option.LobbyNameText);
                log.Watched.Add(option.PlayersAmountText);
            }
        }
    }
}
