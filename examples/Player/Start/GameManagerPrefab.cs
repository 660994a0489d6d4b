// The GameManager prefab (Scenes.GameManagerPrefab) that InitManager instantiates through Addressables: the GameManager
// with its SceneLoader and managers, and the StellarManager with its systems, each a child object, wired as the code
// reads them. Other areas add their parts with Scenes.Extend(Scenes.GameManagerPrefab, root => …).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace Player.Start
{
    public static class GameManagerPrefab
    {
        public const string Alerts = "Alerts";

        public static void Register()
        {
            // The popups' texts (PopupManager's alerts table: a message under its ID, its title under ID_Title) and the
            // local players' tag ("Player 1")
            LocalizationSettings.RegisterStringTable("en", Alerts, new Dictionary<string, string>
            {
                { "Eula_Title", "End User License Agreement" }, { "Eula", "Accept the End User License Agreement to play online." },
                { "Yes", "Yes" }, { "No", "No" }, { "Accept", "Accept" }, { "JoiningLobby", "Joining the lobby…" },
                { "BasicTutorial_Title", "Try the basic tutorial?" }, { "BasicTutorial", "The basic tutorial shows how a runner runs, jumps and swings." },
                { PracticeMenuWorld.BasicTutorialPopupID + "_Title", "Basic tutorial" }, { PracticeMenuWorld.BasicTutorialPopupID, "Play the basic tutorial again?" },
                { "Exit_Title", "Exit the game" }, { "Exit", "Do you really want to quit the game?" },
                { "PlayerTag", "Player" }
            });
            Scenes.Prefab(Scenes.GameManagerPrefab, Build);
        }

        private static GameObject Build()
        {
            GameManager gameManager = Player.Build.Add<GameManager>("GameManager");
            Transform root = gameManager.transform;
            gameManager.Stellar = BuildStellar(root);
            gameManager.SceneLoader = Player.Build.Add<SceneLoader>("SceneLoader", root);
            gameManager.DataManager = Player.Build.Add<DataManager>("DataManager", root);
            gameManager.DataManager.ProgressionManager = gameManager.DataManager.With<ProgressionManager>();
            gameManager.DataManager.ProgressionManager.ProgressionData = Scenes.Data<ProgressionData>("ProgressionData");
            gameManager.SettingsManager = Player.Build.Add<SettingsManager>("SettingsManager", root);
            gameManager.SaveManager = Player.Build.Add<SaveManager>("SaveManager", root);
            gameManager.SaveManager.DefaultSaveDataFile = Scenes.Data<DefaultSaveData>("DefaultSaveData");
            gameManager.OnlineManager = BuildOnline(root);
            gameManager.SimulationManager = Player.Build.Add<SimulationManager>("SimulationManager", root);
            gameManager.UIManager = BuildUI(root);
            gameManager.AudioManager = Player.Build.Add<AudioManager>("AudioManager", root);
            gameManager.AudioManager.AudioMatchEvents = gameManager.AudioManager.With<AudioMatchEvents>();
            gameManager.AudioManager.AudioData = Scenes.Data<AudioData>("AudioData");
            gameManager.CameraManager = Player.Build.Add<CameraManager>("CameraManager", root);
            gameManager.MatchResourcesManager = Player.Build.Add<MatchResourcesManager>("MatchResourcesManager", root);
            gameManager.MatchResourcesManager.MatchPreloader = gameManager.MatchResourcesManager.With<MatchPreloader>();
            gameManager.GameModeManager = Player.Build.Add<GameModeManager>("GameModeManager", root);
            gameManager.CheatsManager = Player.Build.Add<CheatsManager>("CheatsManager", root);
            gameManager.GameStateManager = Player.Build.Add<GameStateManager>("GameStateManager", root);
            gameManager.FileLoadingManager = Player.Build.Add<FileLoadingManager>("FileLoadingManager", root);
            gameManager.InvitationManager = Player.Build.Add<InvitationManager>("InvitationManager", root);
            gameManager.AchievementsManager = Player.Build.Add<AchievementsManager>("AchievementsManager", root);
            gameManager.AnalyticsManager = Player.Build.Add<AnalyticsManager>("AnalyticsManager", root);
            return gameManager.gameObject;
        }

        private static StellarManager BuildStellar(Transform parent)
        {
            StellarManager stellar = Player.Build.Add<StellarManager>("StellarManager", parent);
            Transform root = stellar.transform;
            stellar.DataSystem = Player.Build.Add<StellarDataSystem>("DataSystem", root);
            stellar.SettingsSystem = Player.Build.Add<StellarSettingsSystem>("SettingsSystem", root);
            stellar.InputSystem = Player.Build.Add<StellarInputSystem>("InputSystem", root);
            stellar.SaveSystem = Player.Build.Add<StellarSaveSystem>("SaveSystem", root);
            stellar.OnlineSystem = Player.Build.Add<StellarOnlineSystem>("OnlineSystem", root);
            stellar.SimulationSystem = Player.Build.Add<StellarSimulationSystem>("SimulationSystem", root);
            stellar.UISystem = Player.Build.Add<StellarUISystem>("UISystem", root);
            stellar.UISystem.With<UnityEngine.EventSystems.EventSystem>().enabled = false;
            stellar.UISystem.IconsManager = stellar.UISystem.With<StellarIconsManager>();
            stellar.AudioSystem = Player.Build.Add<StaltaRioudioSystem>("AudioSystem", root);
            stellar.AudioSystem.AudioTool = stellar.AudioSystem.With<FMODAudioTool>();
            stellar.CameraSystem = BuildCameras(root);
            stellar.DLCSystem = Player.Build.Add<StellarDLCSystem>("DLCSystem", root);
            stellar.SceneLoadingSystem = Player.Build.Add<StellarSceneLoadingSystem>("SceneLoadingSystem", root);
            stellar.FileLoadingSystem = Player.Build.Add<StellarFileLoadingSystem>("FileLoadingSystem", root);
            stellar.GameModeSystem = Player.Build.Add<StellarGameModeSystem>("GameModeSystem", root);
            stellar.GameTimeSystem = Player.Build.Add<StellarGameTimeSystem>("GameTimeSystem", root);
            stellar.DebugSystem = Player.Build.Add<StellarDebugSystem>("DebugSystem", root);
            return stellar;
        }

        private static StellarCameraSystem BuildCameras(Transform parent)
        {
            StellarCameraSystem cameras = Player.Build.Add<StellarCameraSystem>("CameraSystem", parent);
            cameras.Camera = Player.Build.Add<Camera>("MainCamera", cameras.transform);
            cameras.CinemachineBrain = cameras.Camera.With<Cinemachine.CinemachineBrain>();
            cameras.StageCamera = Player.Build.Add<StellarStageCamera>("StageCamera", cameras.transform);
            cameras.StillCamera = Player.Build.Add<StellarStillCamera>("StillCamera", cameras.transform);
            return cameras;
        }

        private static OnlineManager BuildOnline(Transform parent)
        {
            OnlineManager online = Player.Build.Add<OnlineManager>("OnlineManager", parent);
            online.Coordinator = online.With<OnlineCoordinator>();
            online.Coordinator.JoiningLobbyString = new LocalizedString(Alerts, "JoiningLobby");
            online.MatchmakingManager = online.With<MatchmakingManager>();
            online.TournamentManager = online.With<TournamentManager>();
            online.BettingManager = online.With<BettingManager>();
            online.OnlineMatchManager = online.With<OnlineMatchManager>();
            online.RoomMigrator = online.With<RoomMigrator>();
            online.OnlineRatingManager = online.With<OnlineRatingManager>();
            online.OnlineRatingManager.OnlineRankedData = Scenes.Data<OnlineRankedData>("OnlineRankedData");
            online.BraincloudManager = online.With<BrainCloudManager>();
            return online;
        }

        private static UIManager BuildUI(Transform parent)
        {
            UIManager ui = Player.Build.Add<UIManager>("UIManager", parent);
            Transform root = ui.transform;
            ui.PopupManager = Player.Build.Add<PopupManager>("PopupManager", root);
            ui.PopupManager.EulaTitleString = new LocalizedString(Alerts, "Eula_Title");
            ui.PopupManager.EulaString = new LocalizedString(Alerts, "Eula");
            ui.PopupManager.YesString = new LocalizedString(Alerts, "Yes");
            ui.PopupManager.NoString = new LocalizedString(Alerts, "No");
            ui.PopupManager.AcceptString = new LocalizedString(Alerts, "Accept");
            ui.PlayerTagString = new LocalizedString(Alerts, "PlayerTag");
            ui.PopupManager.Popup = Player.Build.Ui<ConfirmationPopup>("Popup", ui.PopupManager.transform, false);
            ui.PopupManager.Popup.TitleText = Player.Build.Text("Title", ui.PopupManager.Popup.transform);
            ui.PopupManager.Popup.MessageText = Player.Build.Text("Message", ui.PopupManager.Popup.transform);
            ui.PopupManager.Popup.OptionTexts.Add(Player.Build.Text("Option1", ui.PopupManager.Popup.transform));
            ui.PopupManager.Popup.OptionTexts.Add(Player.Build.Text("Option2", ui.PopupManager.Popup.transform));
            ui.LoadingUIManager = Player.Build.Add<LoadingUIManager>("LoadingUIManager", root);
            ui.LoadingUIManager.SimpleLoadingScreen = Player.Build.Ui<SimpleLoadingScreen>("SimpleLoadingScreen", ui.LoadingUIManager.transform, false);
            ui.LoadingUIManager.SimpleLoadingScreen.Animator = ui.LoadingUIManager.SimpleLoadingScreen.With<Animator>();
            ui.LoadingUIManager.SimpleLoadingScreen.LoadingText = Player.Build.Text("LoadingText", ui.LoadingUIManager.SimpleLoadingScreen.transform, "Loading").gameObject;
            ui.LoadingUIManager.LoadingProgressBar = Player.Build.Ui<LoadingProgressBar>("LoadingProgressBar", ui.LoadingUIManager.transform);
            ui.PlayerCustomizationData = Scenes.Data<PlayerCustomizationData>("PlayerCustomizationData");
            ui.InputLocalizationData = Scenes.Data<InputLocalizationData>("InputLocalizationData");
            ui.FPSDebugger = Player.Build.Ui<FPSDebugger>("FPSDebugger", root);
            ui.FPSDebugger.FPSCounter = Player.Build.Object("FPSCounter", ui.FPSDebugger.transform, false);
            ui.FPSDebugger.FPSText = Player.Build.Text("FPSText", ui.FPSDebugger.FPSCounter.transform);
            ui.FPSDebugger.FPSSummary = Player.Build.Object("FPSSummary", ui.FPSDebugger.transform, false);
            ui.FPSDebugger.FPSSummaryAverageText = Player.Build.Text("FPSSummaryAverageText", ui.FPSDebugger.FPSSummary.transform);
            ui.FPSDebugger.FPSSummaryMinMaxText = Player.Build.Text("FPSSummaryMinMaxText", ui.FPSDebugger.FPSSummary.transform);
            ui.ReportWindow = Player.Build.Ui<ReportWindow>("ReportWindow", root);
            ui.OnlineAuthenticate = Player.Build.Ui<OnlineAuthenticate>("OnlineAuthenticate", root);
            return ui;
        }
    }
}
