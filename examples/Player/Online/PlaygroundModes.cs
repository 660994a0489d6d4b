// The playground's modes (the online mode select's playground, searched in the mode of the server's
// activePlaygroundGameMode): option --playground MODE sets that server setting ("laps_race", "hazards_race" or
// "collectors") as the server's admin would. Their game-mode prefabs, which the GameModeManager loads for the match's
// mode: the hazards race (the race's HUD with the hazards' warnings from the left, above and the right) and collectors
// (the runners' HUDs with their collectors scores, the match timer and the cursors that point at the treasures off the
// screen); their simulation's part is PlaygroundSimulation's. The hub's labels of the matchmaking modes and its rules
// panel's playground modes. The log prints the hub's mode and the playground's rules, and what the playground's HUDs
// show: the hazards' warning, the collectors timer, each runner's score and the treasure cursors shown.
using System.Collections.Generic;
using System.Linq;
using Player.Match;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Online
{
    public static class PlaygroundModes
    {
        public const string HazardsRacePrefab = "Assets/Prefabs/GameModes/HazardsRaceGameMode.prefab";
        public const string CollectorsPrefab = "Assets/Prefabs/GameModes/CollectorsGameMode.prefab";
        public const int TreasureCursors = 3;

        private static string playgroundMode;

        public static bool Option(string name, string value)
        {
            if (name != "--playground")
            {
                return false;
            }
            playgroundMode = value;
            return true;
        }

        public static void Register()
        {
            if (playgroundMode != null)
            {
                BrainCloud.Server.ServerScripts.ActivePlaygroundGameMode = playgroundMode;
            }
            FMODUnity.RuntimeManager.RegisterEvent("Master", "event:/Sound Effects/UI/TimerCountdown");
            Scenes.Prefab(HazardsRacePrefab, BuildHazardsRace);
            Scenes.Prefab(CollectorsPrefab, BuildCollectors);
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                StellarSimulationSystem simulation = root.GetComponentInChildren<StellarSimulationSystem>(true);
                simulation.With<HazardsRaceSimulation>();
                simulation.With<CollectorsSimulation>();
                GameModeManager modes = root.GetComponentInChildren<GameModeManager>(true);
                modes.GameModePrefabs = modes.GameModePrefabs.Append(new GameModePrefabReference { GameModeIDs = new[] { GameModeID.HazardsRace }, GameModePrefab = new UnityEngine.AddressableAssets.AssetReferenceGameObject(HazardsRacePrefab) })
                    .Append(new GameModePrefabReference { GameModeIDs = new[] { GameModeID.Collectors }, GameModePrefab = new UnityEngine.AddressableAssets.AssetReferenceGameObject(CollectorsPrefab) }).ToArray();
                root.GetComponent<GameManager>().With<HudLog>();
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                Menus.Parts.MenuLog log = Menus.Parts.Log(root);
                MainMenuHubPanel hub = root.GetComponentInChildren<MainMenuHubPanel>(true);
                hub.QuickPlayString = LobbyScreens.Text("Quick match");
                hub.RankedString = LobbyScreens.Text("Ranked");
                hub.Ranked1v1String = LobbyScreens.Text("Ranked 1v1");
                hub.QuickPlay8Player = LobbyScreens.Text("8 players");
                hub.PlaygroundsString = LobbyScreens.Text("Playground");
                hub.TournamentString = LobbyScreens.Text("Tournament");
                PlaygroundRulesPanel rules = root.GetComponentInChildren<PlaygroundRulesPanel>(true);
                Build.Element<UINavigationElement>("Rules", rules.UINavigator);
                rules.LapsRaceName = LobbyScreens.Text("Laps race");
                rules.LapsRaceDescription = LobbyScreens.Text("The first to finish its laps wins.");
                rules.HazardsRaceName = LobbyScreens.Text("Hazards race");
                rules.HazardsRaceDescription = LobbyScreens.Text("Hazards rain from the sides and above: the last runner on the screen wins the round.");
                rules.CollectorsName = LobbyScreens.Text("Collectors");
                rules.CollectorsDescription = LobbyScreens.Text("Collect the most treasures before the time runs out.");
                log.Watched.AddRange(new[] { hub.GameModeLabel, rules.PlaygroundGameModeLabel, rules.PlaygroundRulesDescription });
            });
            // Online, the match HUD's chat prompt shows its background while the local runner is out
            foreach (string mode in new[] { HazardsRacePrefab, CollectorsPrefab })
            {
                Scenes.Extend(mode, root => Build.Image("Background", Build.Object("Prompt", root.GetComponentInChildren<SpeedRunnersMatchHUD>(true).ChatPrompt.transform).transform));
            }
        }

        private static GameObject BuildHazardsRace()
        {
            SpeedRunnersGameModeManager manager = Build.Add<SpeedRunnersGameModeManager>("HazardsRaceGameMode");
            GameObject root = manager.gameObject;
            HazardsRaceMatchHUD hud = MatchHud.Hud<HazardsRaceMatchHUD>(root);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = GameModes.CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.BlastzoneHUD = GameModes.Blastzone(parent);
            hud.MatchCountdownHud = GameModes.Countdown("MatchCountdown", parent, false);
            hud.RocketCountdownHUD = GameModes.Countdown("RocketCountdown", parent, true);
            hud.SpectatorHUD = Build.Object("SpectatorHUD", parent, false);
            hud.LeftPromptsContainer = Build.Object("LeftPrompts", parent);
            hud.LeftHazardsIndicators = HazardIndicators(HazardSpawnDirection.Left, parent);
            hud.UpHazardsIndicators = HazardIndicators(HazardSpawnDirection.Up, parent);
            hud.RightHazardsIndicators = HazardIndicators(HazardSpawnDirection.Right, parent);
            return root;
        }

        /// <summary>The warnings of the hazards from one side: one a hazard type, hidden until its hazards come.</summary>
        private static List<HazardsRaceMatchHUD.HazardIndicatorData> HazardIndicators(HazardSpawnDirection direction, Transform parent)
        {
            GameObject side = Build.Object(direction + "Hazards", parent);
            List<HazardsRaceMatchHUD.HazardIndicatorData> indicators = new List<HazardsRaceMatchHUD.HazardIndicatorData>();
            foreach (HashString hazard in HazardsRaceSimulation.Hazards)
            {
                indicators.Add(new HazardsRaceMatchHUD.HazardIndicatorData { HazardType = hazard, HazardIndicator = Build.Ui<UnityEngine.UI.Image>(hazard.Value, side.transform, false).gameObject });
            }
            return indicators;
        }

        private static GameObject BuildCollectors()
        {
            SpeedRunnersGameModeManager manager = Build.Add<SpeedRunnersGameModeManager>("CollectorsGameMode");
            GameObject root = manager.gameObject;
            CollectorsMatchHUD hud = MatchHud.Hud<CollectorsMatchHUD>(root);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = GameModes.CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.SpectatorHUD = Build.Object("SpectatorHUD", parent, false);
            hud.CollectorElementsContainer = Build.Ui<RectTransform>("CollectorElements", parent).gameObject;
            Transform elements = hud.CollectorElementsContainer.transform;
            hud.Timer = Build.Ui<CollectorsHUDTimer>("Timer", elements);
            hud.Timer.CurrentTimeText = Build.Text("CurrentTime", hud.Timer.transform);
            hud.Timer.MyAnimator = hud.Timer.With<Animator>();
            CollectorsHUDTreasureCursorsManager cursors = Build.Ui<CollectorsHUDTreasureCursorsManager>("TreasureCursors", elements);
            cursors.CanvasRect = hud.CanvasRect;
            cursors.ClampRect = (RectTransform)cursors.transform;
            cursors.Cursors = new CollectorsHUDTreasureCursor[TreasureCursors];
            for (int i = 0; i < TreasureCursors; i++)
            {
                CollectorsHUDTreasureCursor cursor = cursors.Cursors[i] = Build.Ui<CollectorsHUDTreasureCursor>("Cursor" + i, cursors.transform, false);
                cursor.Container = (RectTransform)cursor.transform;
                cursor.RotationPivot = Build.Ui<RectTransform>("RotationPivot", cursor.transform);
                cursor.TreasureIcon = Build.Image("TreasureIcon", cursor.RotationPivot).rectTransform;
            }
            return root;
        }

        /// <summary>Prints what the playground's HUDs show (nothing is drawn here): "[hud hazards] TYPE from SIDE" while a
        /// warning shows, "[hud collectors timer] TIME" (with "warning" in its last seconds), "[hud NAME score] N" for each
        /// runner's collectors score and "[hud treasure cursors] N" for the cursors that point at treasures off the screen.</summary>
        public class HudLog : MonoBehaviour
        {
            private readonly Dictionary<string, string> shown = new Dictionary<string, string>();

            private void LateUpdate()
            {
                SpeedRunnersMatchHUD hud = GameManager.Instance.UIManager.MatchHUD;
                if (hud is HazardsRaceMatchHUD hazards)
                {
                    var warnings = new[] { ("Left", hazards.LeftHazardsIndicators), ("Up", hazards.UpHazardsIndicators), ("Right", hazards.RightHazardsIndicators) }
                        .SelectMany(side => side.Item2.Where(i => i.HazardIndicator.activeSelf).Select(i => i.HazardType.Value + " from " + side.Item1));
                    Show("hud hazards", warnings.FirstOrDefault());
                }
                else if (hud is CollectorsMatchHUD collectors)
                {
                    Show("hud collectors timer", collectors.Timer.isActiveAndEnabled ? collectors.Timer.CurrentTimeText.text + (collectors.Timer.MyAnimator.GetBool("InWaningMode") ? " (warning)" : "") : null);
                    foreach (CharacterHUD character in collectors.ActiveCharacterHUDs.Where(c => c.Initialized))
                    {
                        Show("hud " + character.name + " score", character.CollectorsScoreContainer.activeSelf ? character.NicknameText.text + " " + character.CollectorScoreText.text : null);
                    }
                    CollectorsHUDTreasureCursorsManager cursors = collectors.GetComponentInChildren<CollectorsHUDTreasureCursorsManager>(true);
                    Show("hud treasure cursors", cursors.isActiveAndEnabled ? cursors.Cursors.Count(c => c.gameObject.activeSelf) + " shown" : null);
                }
            }

            private void Show(string key, string value)
            {
                if (shown.TryGetValue(key, out string previous) ? previous != value : value != null)
                {
                    shown[key] = value;
                    if (value != null)
                    {
                        Debug.Log("[" + key + "] " + value);
                    }
                }
            }
        }
    }
}
