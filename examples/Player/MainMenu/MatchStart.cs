// What a local match's start loads: the stage scenes ("<StageID>Stage", as StellarSceneLoadingSystem names them), empty
// but for the StageLayoutLoader that picks the match's layout (its Quantum map) and reports the stage loaded to the
// SceneLoader; and the GameManager prefab's parts the loading goes through: the loading progress bar's ProgressBar, the
// match resources' general VFX manager prefab and the GameModeManager's default game-mode prefab (the mode manager that
// takes over the match; the match's own modes add theirs to GameModeManager.GameModePrefabs). A stage scene's MatchLog
// prints what the Quantum game gets (nothing is drawn here): its stage and mode once it runs, and each character that
// a player's or a CPU's spawn command brings in.
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Player.Menus
{
    public static class MatchStart
    {
        public const string DefaultGameModePrefab = "Assets/Prefabs/GameModes/SpeedRunnersGameMode.prefab";
        private const string VFXManagerGeneralPrefab = "Assets/Prefabs/VFX/VFXManagerGeneral.prefab";

        public static void Register()
        {
            Scenes.Prefab(DefaultGameModePrefab, () => Build.Add<SpeedRunnersGameModeManager>("SpeedRunnersGameMode").gameObject);
            Scenes.Prefab(VFXManagerGeneralPrefab, () => Build.Object("VFXManagerGeneral"));
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                LoadingProgressBar bar = root.GetComponentInChildren<LoadingProgressBar>(true);
                bar.ProgressBar = bar.With<ProgressBar>();
                bar.ProgressBar.FillBar = Build.Image("FillBar", bar.transform);
                root.GetComponentInChildren<MatchResourcesManager>(true).VFXManagerGeneral = (GameObject)EngineHost.LoadAsset(VFXManagerGeneralPrefab);
                StellarSimulationSystem simulation = root.GetComponentInChildren<StellarSimulationSystem>(true);
                simulation.EntityViewUpdater = simulation.With<EntityViewUpdater>();
                root.GetComponentInChildren<GameModeManager>(true).DefaultGameModePrefab = new AssetReferenceGameObject(DefaultGameModePrefab);
            });
            foreach (StageData stage in Scenes.Data<StagesData>("StagesData").Stages)
            {
                StageData data = stage;
                Scenes.Scene(data.StageID.Value + "Stage", () =>
                {
                    StageLayoutLoader loader = Build.Add<StageLayoutLoader>("StageLayoutLoader");
                    loader.StageData = data;
                    loader.With<MatchLog>();
                    return loader.gameObject;
                });
            }
        }
    
        /// <summary>Prints "[match] Quantum game running: …" once the game runs and has the local players' data, then
        /// "[match] player N: …" for each of them and "[match] CPU N: …" for each CPU, with the character that the game's
        /// spawn commands bring in (the match data they are made from).</summary>
        public class MatchLog : StellarMonoBehaviour
        {
            private QuantumGame game;

            private void LateUpdate()
            {
                QuantumRunner runner = QuantumRunner.Default;
                Frame frame = runner != null && runner.IsRunning ? runner.Game.Frames.Verified : null;
                if (frame == null || game == runner.Game || dataSystem.LocalPlayers.Exists(p => frame.GetPlayerData(p.PlayerIndex) == null))
                {
                    return;
                }
                game = runner.Game;
                Debug.Log("[match] Quantum game running: stage " + frame.RuntimeConfig.StageID + ", mode " + frame.RuntimeConfig.MatchRules.GameMode + ", frame " + frame.Number);
                foreach (StellarPlayer player in dataSystem.LocalPlayers)
                {
                    Debug.Log("[match] player " + frame.GetPlayerData(player.PlayerIndex).PlayerIndex + ": " + Describe(player.Characters[0]));
                }
                foreach (CharacterSpawnData cpu in dataSystem.MatchData.MatchNPC.StartNPC)
                {
                    Debug.Log("[match] CPU: " + Describe(cpu) + ", difficulty " + cpu.Difficulty);
                }
            }

            private static string Describe(CharacterSpawnData data) => data.CharacterID + " in costume " + data.Costume;
        }
    }
}
