// The game-mode prefabs that the GameModeManager instantiates for a match (MatchManagers lists them by game mode): the
// mode's manager (a StellarGameMode) with its HUD. The race (local play's mode) shows the runners' HUDs with the rounds
// they won and the blastzone; the laps race shows the runners' HUDs, the lap and the local runner's placement;
// training shows its chronometer, prompts and game adjustments.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Match
{
    public static class GameModes
    {
        public const string RacePrefab = "Assets/Prefabs/GameModes/RaceGameMode.prefab";
        public const string LapsRacePrefab = "Assets/Prefabs/GameModes/LapsRaceGameMode.prefab";
        public const string BlastzoneExplosionsPrefab = "Assets/Prefabs/VFX/BlastzoneExplosions.prefab";
        public const string TrainingPrefab = "Assets/Prefabs/GameModes/TrainingGameMode.prefab";

        public static readonly string[] Ordinals = { "1st", "2nd", "3rd", "4th" };

        public static void Register()
        {
            Scenes.Prefab(RacePrefab, BuildRace);
            Scenes.Prefab(BlastzoneExplosionsPrefab, BuildBlastzoneExplosions);
            Scenes.Prefab(LapsRacePrefab, BuildLapsRace);
            Scenes.Prefab(TrainingPrefab, BuildTraining);
        }

        private static GameObject BuildRace()
        {
            SpeedRunnersGameModeManager manager = Build.Add<SpeedRunnersGameModeManager>("RaceGameMode");
            GameObject root = manager.gameObject;
            RaceMatchHUD hud = MatchHud.Hud<RaceMatchHUD>(root);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.BlastzoneHUD = Blastzone(parent);
            hud.MatchCountdownHud = Countdown("MatchCountdown", parent, false);
            hud.RocketCountdownHUD = Countdown("RocketCountdown", parent, true);
            hud.BettingHUD = Build.Ui<BettingHUD>("BettingHUD", parent, false);
            hud.SpectatorHUD = Build.Object("SpectatorHUD", parent, false);
            hud.LeftPromptsContainer = Build.Object("LeftPrompts", parent);
            return root;
        }

        /// <summary>The runners' HUDs: four standard ones (added to the list), and the local player's of the extended
        /// layout (for more than four runners), each under its container.</summary>
        public static (GameObject standard, GameObject extended, CharacterHUD extendedLocal) CharacterHUDs(Transform parent, List<CharacterHUD> huds)
        {
            GameObject standard = Build.Object("StandardCharacters", parent);
            GameObject extended = Build.Object("ExtendedCharacters", parent, false);
            for (int i = 0; i < 4; i++)
            {
                huds.Add(MatchHud.CharacterHUD("CharacterHUD" + i, standard.transform));
            }
            return (standard, extended, MatchHud.CharacterHUD("ExtendedLocalPlayerHUD", extended.transform));
        }

        /// <summary>The blastzone: the burning edge of the screen that closes in, its bomb timer and the explosions' handler.</summary>
        public static BlastzoneHUD Blastzone(Transform parent)
        {
            BlastzoneHUD blastzone = Build.Ui<BlastzoneHUD>("Blastzone", parent);
            blastzone.ExplosionHandlerPrefab = (GameObject)EngineHost.LoadAsset(BlastzoneExplosionsPrefab);
            blastzone.Canvas = blastzone.With<Canvas>();
            blastzone.CanvasScaler = blastzone.With<UnityEngine.UI.CanvasScaler>();
            blastzone.CanvasRectTransform = (RectTransform)blastzone.transform;
            blastzone.BlastzoneImage = Build.Image("Fire", blastzone.transform);
            blastzone.BlastzoneFireMaterial = new Material(Shader.Find("Blastzone/Fire"));
            blastzone.TimerAnimator = Build.Ui<Animator>("Timer", blastzone.transform);
            blastzone.TimerGlow = Build.Object("Glow", blastzone.TimerAnimator.transform);
            blastzone.TimerText = Build.Text("TimerText", blastzone.TimerAnimator.transform);
            return blastzone;
        }

        private static GameObject BuildBlastzoneExplosions()
        {
            BlastzoneExplosionsHandler explosions = Build.Add<BlastzoneExplosionsHandler>("BlastzoneExplosions");
            explosions.TopLeft = Build.Object("TopLeft", explosions.transform).transform;
            explosions.TopLeft.localPosition = new Vector3(-8, 4.5f, 0);
            explosions.BottomRight = Build.Object("BottomRight", explosions.transform).transform;
            explosions.BottomRight.localPosition = new Vector3(8, -4.5f, 0);
            BlastzoneExplosionCameraUpdater camera = Build.Add<BlastzoneExplosionCameraUpdater>("ExplosionCamera", explosions.transform);
            camera.TargetCamera = camera.With<Camera>();
            return explosions.gameObject;
        }

        public static MatchCountdownHud Countdown(string name, Transform parent, bool rockets)
        {
            MatchCountdownHud countdown = Build.Ui<MatchCountdownHud>(name, parent, false);
            countdown.RocketWaveTimer = rockets;
            countdown.TimerAnimator = countdown.With<Animator>();
            countdown.TimerGlow = Build.Object("Glow", countdown.transform);
            countdown.TimerText = Build.Text("TimerText", countdown.transform);
            return countdown;
        }

        private static GameObject BuildLapsRace()
        {
            SpeedRunnersGameModeManager manager = Build.Add<SpeedRunnersGameModeManager>("LapsRaceGameMode");
            GameObject root = manager.gameObject;
            LapsRaceMatchHUD hud = MatchHud.Hud<LapsRaceMatchHUD>(root);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.SpectatorHUD = Build.Object("SpectatorHUD", parent, false);
            hud.LapsAndPlacementManager = LapsAndPlacement(hud.StandardCharactersUI.transform);
            return root;
        }

        private static GameObject BuildTraining()
        {
            TrainingManager manager = Build.Add<TrainingManager>("TrainingGameMode");
            GameObject root = manager.gameObject;
            TrainingMatchHUD hud = MatchHud.Hud<TrainingMatchHUD>(root, 1);
            manager.MatchHUD = hud;
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            hud.CharacterHUD = MatchHud.CharacterHUD("CharacterHUD", parent);
            hud.GameAdjustmentOptions = GameAdjustments(root, hud.PauseMenu);
            hud.Chronometer = Build.Ui<TrainingMatchHUDChronometer>("Chronometer", parent);
            hud.Chronometer.CurrentTimeText = Build.Text("CurrentTime", hud.Chronometer.transform);
            hud.Chronometer.BestTimeText = Build.Text("BestTime", hud.Chronometer.transform);
            hud.Chronometer.ChronometerBar = Build.Image("Bar", hud.Chronometer.transform);
            hud.EquipItemMenuAnimator = Build.Ui<Animator>("EquipItemMenu", parent);
            hud.EquipItemNavigator = Build.Navigator("Items", hud.EquipItemMenuAnimator.transform);
            hud.ItemButtonsContainer = hud.EquipItemNavigator.transform;
            EquipableItemOption none = Build.Element<EquipableItemOption>("None", hud.EquipItemNavigator);
            none.ItemIcon = Build.Image("ItemIcon", none.transform);
            none.NoItemSprite = MatchHud.Sprite("NoItem");
            hud.CurrentItemName = Build.Text("CurrentItemName", hud.EquipItemMenuAnimator.transform);
            GameObject prompts = Build.Object("Prompts", parent);
            hud.StartFrameByFramePrompt = Prompt("StartFrameByFrame", prompts.transform);
            hud.ExitFrameByFramePrompt = Prompt("ExitFrameByFrame", prompts.transform);
            hud.NextFramePrompt = Prompt("NextFrame", prompts.transform);
            hud.FocusOnPlayerPrompt = Prompt("FocusOnPlayer", prompts.transform);
            hud.FocusOnGhostPrompt = Prompt("FocusOnGhost", prompts.transform);
            hud.OpenItemListPrompt = Prompt("OpenItemList", prompts.transform);
            hud.RestartPrompt = Prompt("Restart", prompts.transform);
            return root;
        }

        /// <summary>The pause menu's game adjustments (infinite boost, game speed, frame by frame), a sub-menu of its own
        /// whose selectors set them.</summary>
        private static GameAdjustmentOptions GameAdjustments(GameObject root, PauseMenu pause)
        {
            GameAdjustmentOptions options = Build.Ui<GameAdjustmentOptions>("GameAdjustments", pause.GetPanel().transform, false);
            options.ID = PauseSubMenuID.GameAdjustments;
            options.ShowAnimTrigger = "ShowAdjustments";
            options.HideAnimTrigger = "HideAdjustments";
            options.UINavigator = Build.Navigator("Options", options.transform);
            options.YesString = new LocalizedString("Pause", "Yes");
            options.NoString = new LocalizedString("Pause", "No");
            options.InfiniteBoostSelector = Selector(root, "InfiniteBoost", options, nameof(GameAdjustmentOptions.OnInfiniteBoostChange));
            options.GameSpeedSelector = Selector(root, "GameSpeed", options, nameof(GameAdjustmentOptions.OnGameSpeedChange));
            options.FrameByFrameSelector = Selector(root, "FrameByFrame", options, nameof(GameAdjustmentOptions.OnFrameByFrameChange));
            pause.SubMenus.Add(options);
            return options;
        }

        private static StellarSelectorOption Selector(GameObject root, string name, GameAdjustmentOptions options, string method)
        {
            StellarSelectorOption selector = Build.Element<StellarSelectorOption>(name, options.UINavigator);
            selector.ValueText = Build.Text("Value", selector.transform);
            PersistentCalls.Wire(root, selector, "OnSelectorChangeValue", options, method);
            return selector;
        }

        private static TrainingMatchHUDPrompt Prompt(string name, Transform parent)
        {
            TrainingMatchHUDPrompt prompt = Build.Ui<TrainingMatchHUDPrompt>(name, parent);
            prompt.HoldProgressBarBackground = Build.Object("HoldBackground", prompt.transform);
            prompt.HoldProgressBar = Build.Image("HoldBar", prompt.transform);
            return prompt;
        }

        private static LapsAndPlacementManager LapsAndPlacement(Transform parent)
        {
            LapsAndPlacementManager laps = Build.Ui<LapsAndPlacementManager>("LapsAndPlacement", parent);
            Transform root = laps.transform;
            laps.LapContainerAnimator = Build.Ui<Animator>("Lap", root);
            laps.LapText = Build.Text("LapText", laps.LapContainerAnimator.transform);
            laps.PlacementContainerAnimator = Build.Ui<Animator>("Placement", root);
            laps.PlacementText = Build.Text("PlacementText", laps.PlacementContainerAnimator.transform);
            laps.PlacementImage = Build.Image("PlacementImage", laps.PlacementContainerAnimator.transform);
            laps.FinalLapContainerAnimator = Build.Ui<Animator>("FinalLap", root);
            List<LocalizedString> strings = new List<LocalizedString>();
            List<Sprite> sprites = new List<Sprite>();
            foreach (string ordinal in Ordinals)
            {
                strings.Add(new LocalizedString("HUD", ordinal));
                sprites.Add(MatchHud.Sprite(ordinal));
            }
            laps.OrdinalStrings = strings.ToArray();
            laps.OrdinalSprites = sprites.ToArray();
            return laps;
        }
    }
}
