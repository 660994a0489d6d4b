// The game-mode prefabs that the GameModeManager instantiates for a match (MatchManagers lists them by game mode): the
// mode's manager (a StellarGameMode) with its HUD. The laps race shows the runners' HUDs, the lap and the local
// runner's placement; training shows its chronometer, prompts and game adjustments.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Match
{
    public static class GameModes
    {
        public const string LapsRacePrefab = "Assets/Prefabs/GameModes/LapsRaceGameMode.prefab";
        public const string TrainingPrefab = "Assets/Prefabs/GameModes/TrainingGameMode.prefab";

        public static readonly string[] Ordinals = { "1st", "2nd", "3rd", "4th" };

        public static void Register()
        {
            Scenes.Prefab(LapsRacePrefab, BuildLapsRace);
        }

        private static GameObject BuildLapsRace()
        {
            SpeedRunnersGameModeManager manager = Build.Add<SpeedRunnersGameModeManager>("LapsRaceGameMode");
            GameObject root = manager.gameObject;
            LapsRaceMatchHUD hud = MatchHud.Hud<LapsRaceMatchHUD>(root);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            hud.StandardCharactersUI = Build.Object("StandardCharacters", parent);
            hud.ExtendedCharactersUI = Build.Object("ExtendedCharacters", parent, false);
            for (int i = 0; i < 4; i++)
            {
                hud.StandardCharacterHUDs.Add(MatchHud.CharacterHUD("CharacterHUD" + i, hud.StandardCharactersUI.transform));
            }
            hud.ExtendedLocalPlayerHUD = MatchHud.CharacterHUD("ExtendedLocalPlayerHUD", hud.ExtendedCharactersUI.transform);
            hud.SpectatorHUD = Build.Object("SpectatorHUD", parent, false);
            hud.LapsAndPlacementManager = LapsAndPlacement(hud.StandardCharactersUI.transform);
            return root;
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
