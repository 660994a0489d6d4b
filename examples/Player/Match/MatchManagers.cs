// The match's parts of the GameManager prefab: the race's simulation (RaceSimulation, beside the simulation system) and
// what the Player prints of the match (MatchOutput),
// the stage and still cameras (their IDs, virtual cameras and camera data), the game-mode prefabs the GameModeManager
// loads, the announcer, and the spots where the GameStateManager keeps the winner's and the local runner's models for
// the result screens.
using Cinemachine;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Player.Match
{
    public static class MatchManagers
    {
        public const string GlobalCameraSettings = "Assets/Resources/DB/Cameras/GlobalCameraSettings.asset";

        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                GameManager gameManager = root.GetComponent<GameManager>();
                StellarManager stellar = gameManager.Stellar;
                stellar.SimulationSystem.With<RaceSimulation>();
                gameManager.With<MatchOutput>();
                SetupCamera(stellar.CameraSystem.StageCamera, "StageCamera");
                SetupCamera(stellar.CameraSystem.StillCamera, "StillCamera");
                gameManager.GameModeManager.GameModePrefabs = new[]
                {
                    GameModePrefab(GameModes.RacePrefab, GameModeID.Race),
                    GameModePrefab(GameModes.LapsRacePrefab, GameModeID.LapsRace),
                    GameModePrefab(GameModes.TrainingPrefab, GameModeID.Training),
                    GameModePrefab(TutorialModes.RaceTutorialPrefab, GameModeID.RaceTutorial),
                    GameModePrefab(TutorialModes.MechanicTutorialPrefab, GameModeID.BuildingSpeedTutorial, GameModeID.SwitchingDirectionsTutorial, GameModeID.RocketTutorial, GameModeID.FreezeRayTutorial),
                    GameModePrefab(Campaign.CampaignModes.RacePrefab, GameModeID.CampaignRace),
                    GameModePrefab(Campaign.CampaignModes.LapsRacePrefab, GameModeID.CampaignLapsRace),
                    GameModePrefab(Campaign.CampaignModes.HazardsRacePrefab, GameModeID.CampaignHazardsRace),
                    GameModePrefab(Campaign.CampaignModes.EscapeRoomPrefab, GameModeID.EscapeRoom),
                    GameModePrefab(Campaign.CampaignModes.BossFightPrefab, GameModeID.BossFight, GameModeID.EndlessFalcon, GameModeID.EndlessFrog),
                };
                gameManager.AudioManager.AnnouncerVOData = Scenes.Data<AnnouncerVOData>("AnnouncerVOData");
                gameManager.GameStateManager.WinnerCharacter = Build.Object("WinnerCharacter", gameManager.GameStateManager.transform).transform;
                gameManager.GameStateManager.LocalCharacter = Build.Object("LocalCharacter", gameManager.GameStateManager.transform).transform;
            });
        }

        public static void SetupCamera(StellarCamera camera, string id)
        {
            camera.ID = new HashString(id);
            camera.VirtualCamera = camera.With<CinemachineVirtualCamera>();
            camera.ImpulseSource = camera.With<CinemachineImpulseSource>();
            camera.GlobalData = Scenes.Data<GlobalCameraSettingsDataAsset>(GlobalCameraSettings);
        }

        private static GameModePrefabReference GameModePrefab(string key, params HashString[] gameModeIDs)
        {
            return new GameModePrefabReference { GameModeIDs = gameModeIDs, GameModePrefab = new AssetReferenceGameObject(key) };
        }
    }
}
