// The main menu's hub screens, added to the "MainMenu" scene: the online hub ("MainMenuHub", the header's first tab:
// the hub panel with its run / mode / cancel options, the runner panel, the character data, badges, rules and feedback
// panels, the costume footer, the lobby manager and the menu character spawner), the local hub ("LocalHub": local
// versus, campaign, practice) and the extras ("ExtrasMenu": item glossary and credits); the main menu's leaning header, Discord button and
// the header's recent-players list. The UIManager of the
// GameManager prefab gets the main menu's data (the characters and stages the menus offer) and
// its AudioManager the announcer's data (no announcer lines: the menus' calls play nothing).
using Player.Start;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace Player.Menus
{
    public static class HubScreens
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                root.GetComponentInChildren<UIManager>(true).MainMenuData = Scenes.Data<MainMenuData>("MainMenuData");
                root.GetComponentInChildren<AudioManager>(true).AnnouncerVOData = Scenes.Data<AnnouncerVOData>("AnnouncerVOData");
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                global::MainMenu mainMenu = root.GetComponent<global::MainMenu>();
                Parts.Log(root);
                mainMenu.LeaningHeader = LeaningHeader(root.transform);
                mainMenu.DiscordButton = Build.Ui<DiscordButton>("DiscordButton", root.transform, false);
                mainMenu.DiscordButton.Button = Build.Button("Button", mainMenu.DiscordButton.transform);
                mainMenu.DiscordButton.Navigator = Build.Navigator("Navigator", mainMenu.DiscordButton.transform);
                mainMenu.Header.RecentPlayerList = PlayerList("RecentPlayerList", mainMenu.Header.transform, "PlayerProfileSubMenu");
                mainMenu.Header.RecentPlayerList.navigator.CancelEvent.AddListener(mainMenu.Header.HideRecentPlayersList);
                foreach (MainMenuHeaderTab tab in mainMenu.Header.TabsUINavigator.GetComponentsInChildren<MainMenuHeaderTab>(true))
                {
                    // The tabs stay navigable after one is selected: no screen gives the header's tabs input back.
                    tab.DisableNavigationOnSelection = false;
                }
                Transform screens = MainMenuScene.Screens(root);
                BuildHub(screens);
                BuildLocalHub(screens);
                BuildExtras(screens);
            });
        }

        /// <summary>The header that a screen without the tabs shows (online menus, profile): its section's label in place
        /// of the tabs, and the player data that some screens hide.</summary>
        private static MainMenuHeader LeaningHeader(Transform parent)
        {
            MainMenuHeader header = Build.Ui<MainMenuHeader>("LeaningHeader", parent, false);
            Transform root = header.transform;
            header.Animator = header.With<Animator>();
            header.RectAutoRebuild = header.With<RectTransformAutoRebuild>();
            header.ButtonIcon = Build.Image("ButtonIcon", root);
            header.PlayerData = Build.Object("PlayerData", root);
            header.ExperiencePointsText = Build.Text("ExperiencePointsText", header.PlayerData.transform);
            header.PointsShortString = MainMenuScene.PointsShortString;
            header.PlayerIcon = Build.Image("PlayerIcon", header.PlayerData.transform);
            header.TabsMenu = Build.Object("TabsMenu", root, false);
            header.TabsUINavigator = Build.Navigator("Tabs", header.TabsMenu.transform, UINavigator.NavigationStyles.HorizontalBumpers);
            header.SectionGroup = Build.Object("SectionGroup", root, false);
            header.SectionLabels.Add(Build.Text("SectionLabel", header.SectionGroup.transform));
            return header;
        }

        private static void BuildHub(Transform screens)
        {
            MainMenuHub hub = MainMenuScene.Screen<MainMenuHub>("MainMenuHub", screens, "FromTitle", "FromSettings", "FromExtras", "PracticeToOnline", "FromTab", "FromLevelSelectOnline", "FromTournamentList");
            Transform panel = hub.GetPanel().transform;
            hub.VersionText = Build.Text("VersionText", panel);
            hub.ExitGameString = new LocalizedString(GameManagerPrefab.Alerts, "Exit_Title");
            hub.ExitGameWarningString = new LocalizedString(GameManagerPrefab.Alerts, "Exit");
            hub.OnlineSettingsLabelText = Build.Text("OnlineSettingsLabelText", panel);
            hub.MatchMakingVirtualCamera = Build.Add<Cinemachine.CinemachineVirtualCamera>("MatchMakingCamera", hub.transform);
            hub.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, 1);
            hub.CharacterSpawner = Parts.CharacterSpawner("CharacterSpawner", hub.transform);

            MainMenuLobbyManager lobby = hub.MainMenuLobbyManager = Build.Add<MainMenuLobbyManager>("LobbyManager", hub.transform);
            lobby.PasswordText = Build.Text("PasswordText", panel);
            lobby.PasswordToggle = Build.Object("PasswordToggle", panel, false);

            MainMenuHubPanel hubPanel = hub.MainMenuHubPanel = Parts.SubPanel<MainMenuHubPanel>("HubPanel", panel, UINavigator.NavigationStyles.Vertical);
            Transform hubRoot = hubPanel.transform;
            hubPanel.MatchmakingSectionAnimator = Build.Add<Animator>("MatchmakingSection", hubRoot, false);
            hubPanel.GameModeLabel = Build.Text("GameModeLabel", hubRoot);
            hubPanel.SearchingGameModeLabel = Build.Text("SearchingGameModeLabel", hubRoot);
            hubPanel.ButtonStateLabel = Build.Text("ButtonStateLabel", hubRoot);
            hubPanel.RegionLabel = Build.Text("RegionLabel", hubRoot);
            hubPanel.RoomNameLabel = Build.Text("RoomNameLabel", hubRoot);
            hubPanel.TimerLabel = Build.Text("TimerLabel", hubRoot);
            hubPanel.StateLabel = Build.Text("StateLabel", hubRoot);
            hubPanel.MachmakingModeImage = Build.Image("MatchmakingModeImage", hubRoot);
            foreach (MatchmakingMode mode in System.Enum.GetValues(typeof(MatchmakingMode)))
            {
                hubPanel.MatchmakingModeSprites.Add(new MatchmakingModeImage { MatchmakingMode = mode });
            }
            hubPanel.RunOption = Build.Element<UINavigationElement>("Run", hubPanel.UINavigator, lobby.SearchMatch);
            hubPanel.CancelOption = Build.Element<UINavigationElement>("Cancel", hubPanel.UINavigator, () => lobby.CancelSearch());
            hubPanel.ModeSelectOption = Build.Element<UINavigationElement>("ModeSelect", hubPanel.UINavigator, hubPanel.SelectMode);
            Build.Element<UINavigationElement>("Runner", hubPanel.UINavigator, hubPanel.ShowRunnerSelect);
            hubPanel.TournamentSpectateOption = Build.Element<UINavigationElement>("TournamentSpectate", hubPanel.UINavigator, hubPanel.SelectJoinTournamentAsSpectator);
            hubPanel.JoinTournamentViaCode = Build.Object("JoinTournamentViaCode", hubRoot, false);
            hubPanel.JoinTournamentViaCodeRebuild = Build.Serialized(hubPanel.JoinTournamentViaCode.AddComponent<RectTransformAutoRebuild>());
            hubPanel.ToggleRulesPlayers = Build.Text("ToggleRulesPlayers", hubRoot).gameObject;
            hubPanel.ToggleButton = Build.Button("ToggleButton", hubRoot);
            hubPanel.ToggleButtonText = Build.Text("ToggleButtonText", hubPanel.ToggleButton.transform);

            RunnerPanel runners = hub.MainMenuRunnerMenu = Parts.SubPanel<RunnerPanel>("RunnerPanel", panel, UINavigator.NavigationStyles.Horizontal);
            hub.RunnerMenu = runners.UINavigator;
            runners.RunnersSlots = runners.UINavigator.transform;
            runners.MaximizeButtonIcon = Build.Image("MaximizeButtonIcon", runners.transform);
            runners.RandomButtonIcon = Build.Image("RandomButtonIcon", runners.transform);
            runners.HighlightedCharacterName = Build.Text("HighlightedCharacterName", runners.transform);
            for (int i = 0; i < 4; i++)
            {
                MainMenuPanelRunnerSlot slot = Build.Element<MainMenuPanelRunnerSlot>("Slot" + i, runners.UINavigator);
                slot.HighlightRef = slot.GetComponent<RectTransform>();
                slot.CharacterRender = Build.Image("CharacterRender", slot.transform);
                slot.CharacterExperienceFill = Build.Image("CharacterExperienceFill", slot.transform);
                slot.CharacterLevel = Build.Text("CharacterLevel", slot.transform);
                slot.SelectedImage = Build.Image("SelectedImage", slot.transform);
                slot.LevelGameObject = Build.Object("Level", slot.transform);
                slot.Locked = Build.Object("Locked", slot.transform, false);
            }

            CharacterDataPanel data = hub.CharacterDataPanel = Parts.SubPanel<CharacterDataPanel>("CharacterDataPanel", panel, UINavigator.NavigationStyles.Vertical);
            data.CharacterRender = Build.Image("CharacterRender", data.transform);
            data.CharacterLabel = Build.Text("CharacterLabel", data.transform);
            data.CurrentLevelText = Build.Text("CurrentLevelText", data.transform);
            data.ExperiencePointsText = Build.Text("ExperiencePointsText", data.transform);
            data.RewardTypeText = Build.Text("RewardTypeText", data.transform);
            data.RewardSegment = Build.Object("RewardSegment", data.transform);
            data.LevelBar = Build.Image("LevelBar", data.transform);
            data.UnlockIcon = Build.Image("UnlockIcon", data.transform);

            BadgesPanel badges = hub.BadgesPanel = Parts.SubPanel<BadgesPanel>("BadgesPanel", panel, UINavigator.NavigationStyles.Vertical);
            badges.Badges = Build.Object("Badges", badges.transform).transform;
            badges.Badges8Players = Build.Object("Badges8Players", badges.transform, false).transform;
            badges.PlayerCount = Build.Text("PlayerCount", badges.transform);

            PlaygroundRulesPanel rules = hub.RulesPanel = Parts.SubPanel<PlaygroundRulesPanel>("RulesPanel", panel, UINavigator.NavigationStyles.Vertical);
            rules.PlaygroundGameModeLabel = Build.Text("PlaygroundGameModeLabel", rules.transform);
            rules.PlaygroundRulesImage = Build.Image("RulesImage", rules.transform);
            rules.PlaygroundRulesDescription = Build.Text("RulesDescription", rules.transform);

            MainMenuFeedbackPanel feedback = hub.FeedbackPanel = Parts.SubPanel<MainMenuFeedbackPanel>("FeedbackPanel", panel, UINavigator.NavigationStyles.Vertical);
            Build.Element<UINavigationElement>("GiveFeedback", feedback.UINavigator, feedback.SelectGiveFeedbackOption);
            hub.FeedbackButton = Build.Element<UINavigationElement>("FeedbackButton", hubPanel.UINavigator, feedback.Show);

            hub.onlinePlayerList = PlayerList("OnlinePlayerList", panel);

            MainMenuCostumeFooter costumes = hub.MainMenuCostumeFooter = Build.Ui<MainMenuCostumeFooter>("CostumeFooter", panel);
            costumes.RectTransformAutoRebuild = costumes.With<RectTransformAutoRebuild>();
            costumes.buttonIconLeft = Build.Image("ButtonIconLeft", costumes.transform);
            costumes.buttonIconRight = Build.Image("ButtonIconRight", costumes.transform);
            costumes.Tabs = Build.Navigator("Tabs", costumes.transform, UINavigator.NavigationStyles.Horizontal);
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                Build.Element<UINavigationElement>("Costume" + i, costumes.Tabs, () => costumes.ChangeCostume(index));
            }
        }

        /// <summary>An online player list (inactive until shown), in the input layer of the menu that opens it: its options
        /// (back hides them) and the navigator of its badges, the two empty badges first (shown when there is no player), then
        /// a badge for each of a room's players, whose names the log prints.</summary>
        private static OnlinePlayerList PlayerList(string name, Transform parent, string inputLayer = "")
        {
            OnlinePlayerList players = Build.Ui<OnlinePlayerList>(name, parent, false);
            players.navigator = Build.Navigator("Navigator", players.transform);
            players.navigator.InputLayer = inputLayer;
            players.navigator.ScrollContent = players.navigator.GetComponent<RectTransform>();
            players.PlayerListOptionsGO = Parts.PlayerOptions(players.transform);
            players.PlayerListOptionsGO.Navigator.InputLayer = inputLayer;
            players.PlayerListOptionsGO.Navigator.CancelEvent.AddListener(players.PlayerListOptionsGO.HideOptions);
            players.PlayerListOptionsGO.Navigator.CancelEvent.AddListener(() => players.navigator.EnableNavigation());
            players.BadgesContainer = players.navigator.transform;
            players.EmptyBadge = Build.Element<UINavigationElement>("EmptyBadge", players.navigator).With<PlayerListOnlineBadge>();
            players.EmptyBadge2 = Build.Element<UINavigationElement>("EmptyBadge2", players.navigator).With<PlayerListOnlineBadge>();
            for (int i = 0; i < 8; i++)
            {
                UINavigationElement element = Build.Element<UINavigationElement>("Badge" + i, players.navigator);
                PlayerListOnlineBadge badge = element.With<PlayerListOnlineBadge>();
                badge.navigationElement = element;
                badge.PlayerNameText = Build.Text(name, badge.transform);
                badge.PlayerNameTextShadow = Build.Text("PlayerNameShadow", badge.transform);
                badge.PlayerIconIcon = Build.Image("PlayerIcon", badge.transform);
                badge.LocalPlayerIcon = Build.Image("LocalPlayerIcon", badge.transform);
                badge.BadgeBackground = Build.Image("BadgeBackground", badge.transform);
                Parts.Log(parent.root.gameObject).Watched.Add(badge.PlayerNameText);
            }
            return players;
        }

        private static void BuildLocalHub(Transform screens)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("LocalHub", screens, "FromTitle", "OnlineToLocal", "SettingsToLocal", "ExtrasToLocal", "FromCharacterSelect");
            LocalHubWorld world = Build.Ui<LocalHubWorld>("LocalHubWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.UINavigator = Build.Navigator("Options", world.transform);
            Build.Element<UINavigationElement>("LocalVersus", world.UINavigator, world.SelectLocalVersus);
            Build.Element<UINavigationElement>("Campaign", world.UINavigator, world.SelectCampaign);
            Build.Element<UINavigationElement>("Practice", world.UINavigator, world.SelectPractice);
        }

        private static void BuildExtras(Transform screens)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("ExtrasMenu", screens, "OnlineToExtras", "FromSettings", "PracticeToExtras", "FromTab");
            ExtrasMenuWorld world = Build.Ui<ExtrasMenuWorld>("ExtrasWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.ExtrasTitle = Build.Text("ExtrasTitle", world.transform);
            UINavigator options = Build.Navigator("Options", world.transform);
            Build.Element<UINavigationElement>("Glossary", options, world.SelectGlossaryOption);
            Build.Element<UINavigationElement>("Credits", options, world.SelectCredits);
        }
    }
}
