// The campaign's game-mode prefabs that the GameModeManager instantiates for a chapter (MatchManagers lists them by
// game mode): the mode's manager with its HUD, each HUD with the chapter's dialogue screen (CampaignDialogueMediaHUD:
// the characters' lines in a CutsceneCharacterTextBox, then the mode's name). The campaign's race is the race's prefab
// with the campaign's manager and HUD; the laps race shows the lap and placement, the hazards race the blastzone; the
// escape room shows its timer, the boss fight (and the Endless modes, boss fights too) the boss's and the player's
// health bars. The GameManager's UIManager gets the ranks' and bosses' pictures; the winner screen's chapter rank is
// hidden until a new best time shows it, and its chapter times are printed. What the player reads is printed:
// "[campaign] CharacterName: …", "[campaign] DialogueText: …", "[campaign] GamemodeText: …" (TextLog), the escape
// room's timer ("[hud] TimeText: …"), the boss's name and health ("[hud boss health] …", CampaignOutput).
using FMODUnity;
using Player.Match;
using Player.Profile;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace Player.Campaign
{
    public static class CampaignModes
    {
        public const string RacePrefab = "Assets/Prefabs/GameModes/CampaignRaceGameMode.prefab";
        public const string LapsRacePrefab = "Assets/Prefabs/GameModes/CampaignLapsRaceGameMode.prefab";
        public const string HazardsRacePrefab = "Assets/Prefabs/GameModes/CampaignHazardsRaceGameMode.prefab";
        public const string EscapeRoomPrefab = "Assets/Prefabs/GameModes/EscapeRoomGameMode.prefab";
        public const string BossFightPrefab = "Assets/Prefabs/GameModes/BossFightGameMode.prefab";

        public static void Register()
        {
            Scenes.Prefab(RacePrefab, BuildRace);
            Scenes.Prefab(LapsRacePrefab, BuildLapsRace);
            Scenes.Prefab(HazardsRacePrefab, BuildHazardsRace);
            Scenes.Prefab(EscapeRoomPrefab, BuildEscapeRoom);
            Scenes.Prefab(BossFightPrefab, BuildBossFight);
            foreach (string sound in new[] { "Dialogue_Next", "Dialogue_SFX", "TimerCountdown" })
            {
                RuntimeManager.RegisterEvent("Master", "event:/Sound Effects/UI/" + sound);
            }
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                UIManager ui = root.GetComponent<GameManager>().UIManager;
                ui.RanksUIData = Scenes.Data<RanksUIData>("RanksUIData");
                ui.BossesUIData = Scenes.Data<BossesUIData>("BossesUIData");
                root.AddComponent<CampaignOutput>();
            });
            Scenes.Extend(ResultScreenScene.Name, root =>
            {
                WinnerScreen winner = root.GetComponentInChildren<WinnerScreen>(true);
                winner.ChapterRankImage.gameObject.SetActive(false);
                Log(winner, "[results] ", winner.LastChapterTimeText, winner.BestTimeText);
            });
        }

        private static GameObject BuildRace()
        {
            CampaignGameModeManager manager = GameModes.Race<CampaignGameModeManager, CampaignMatchHUD>("CampaignRaceGameMode");
            manager.CampaignMatchHUD = (CampaignMatchHUD)manager.GameModeHUDs[0];
            manager.CampaignMatchHUD.CampaignDialogueHUD = Dialogue(manager.CampaignMatchHUD.transform);
            return manager.gameObject;
        }

        private static GameObject BuildLapsRace()
        {
            CampaignLapsRaceGameManager manager = Build.Add<CampaignLapsRaceGameManager>("CampaignLapsRaceGameMode");
            CampaignLapsRaceMatchHUD hud = MatchHud.Hud<CampaignLapsRaceMatchHUD>(manager.gameObject);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = GameModes.CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.LapsAndPlacementManager = GameModes.LapsAndPlacement(hud.StandardCharactersUI.transform);
            hud.CampaignDialogueHUD = Dialogue(parent);
            return manager.gameObject;
        }

        private static GameObject BuildHazardsRace()
        {
            CampaignHazardsRaceGameManager manager = Build.Add<CampaignHazardsRaceGameManager>("CampaignHazardsRaceGameMode");
            CampaignHazardsRaceMatchHUD hud = MatchHud.Hud<CampaignHazardsRaceMatchHUD>(manager.gameObject);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            (hud.StandardCharactersUI, hud.ExtendedCharactersUI, hud.ExtendedLocalPlayerHUD) = GameModes.CharacterHUDs(parent, hud.StandardCharacterHUDs);
            hud.BlastzoneHUD = GameModes.Blastzone(parent);
            hud.MatchCountdownHud = GameModes.Countdown("MatchCountdown", parent, false);
            hud.CampaignDialogueHUD = Dialogue(parent);
            return manager.gameObject;
        }

        private static GameObject BuildEscapeRoom()
        {
            EscapeRoomManager manager = Build.Add<EscapeRoomManager>("EscapeRoomGameMode");
            EscapeRoomMatchHUD hud = MatchHud.Hud<EscapeRoomMatchHUD>(manager.gameObject, 1);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            hud.Footer = Build.Object("Footer", parent);
            hud.CharacterHUD = MatchHud.CharacterHUD("CharacterHUD", parent);
            EscapeRoomTimer timer = Build.Ui<EscapeRoomTimer>("Timer", parent);
            timer.Animator = timer.With<Animator>();
            timer.CanvasGroup = timer.With<CanvasGroup>();
            timer.RectTransform = (RectTransform)timer.transform;
            timer.CurrentTimeText = Build.Text("TimeText", timer.transform);
            timer.TimerBar = Build.Image("TimerBar", timer.transform);
            timer.WarningTimeThreshold = 5;
            timer.FinalWarningTimeThreshold = 3;
            timer.IdleColor = Color.white;
            hud.Timer = timer;
            hud.CampaignDialogueHUD = Dialogue(parent);
            Log(hud, "[hud] ", timer.CurrentTimeText);
            return manager.gameObject;
        }

        private static GameObject BuildBossFight()
        {
            BossFightManager manager = Build.Add<BossFightManager>("BossFightGameMode");
            BossFightMatchHUD hud = MatchHud.Hud<BossFightMatchHUD>(manager.gameObject, 1);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            hud.StandardCharactersUI = Build.Object("StandardCharacters", parent);
            hud.StandardCharacterHUDs.Add(MatchHud.CharacterHUD("CharacterHUD", hud.StandardCharactersUI.transform));
            hud.BlastzoneHUD = GameModes.Blastzone(parent);
            hud.CampaignDialogueHUD = Dialogue(parent);
            hud.PlayerHealthBar = Build.Ui<PlayerHealthBar>("PlayerHealthBar", parent);
            for (int i = 0; i < CampaignSimulation.PlayerStamina / 2; i++)
            {
                hud.PlayerHealthBar.HealthPoints.Add(Build.Ui<Animator>("Heart" + i, hud.PlayerHealthBar.transform));
            }
            hud.BossHealthBar = Build.Ui<BossHealthBar>("BossHealthBar", parent);
            hud.BossHealthBar.HealthBar = Build.Image("HealthBar", hud.BossHealthBar.transform);
            hud.BossHealthBar.BossIcon = Build.Image("BossIcon", hud.BossHealthBar.transform);
            hud.BossHealthBar.BossName = Build.Text("BossName", hud.BossHealthBar.transform);
            Log(hud, "[hud] ", hud.BossHealthBar.BossName);
            return manager.gameObject;
        }

        /// <summary>The chapter's dialogue screen (its panel hidden until the dialogue plays): the text box, the
        /// characters' render and its spots, the skip bar, and the mode's name that follows the lines.</summary>
        private static CampaignDialogueMediaHUD Dialogue(Transform parent)
        {
            CampaignDialogueMediaHUD dialogue = Build.Ui<CampaignDialogueMediaHUD>("CampaignDialogueHUD", parent);
            Transform panel = Build.Ui<RectTransform>("Panel", dialogue.transform);
            panel.gameObject.SetActive(false);
            dialogue.DialogueData = Scenes.Data<CampaignDialogueData>("CampaignDialogueData");
            dialogue.DialogueBox = TextBox(panel);
            dialogue.CharacterRenderSpot = Build.Object("CharacterRenderSpot", panel).transform;
            dialogue.CharacterSpot1 = Build.Ui<RectTransform>("CharacterSpot1", panel);
            dialogue.CharacterSpot2 = Build.Ui<RectTransform>("CharacterSpot2", panel);
            dialogue.CharacterFrame = Build.Ui<RawImage>("CharacterFrame", panel);
            dialogue.Camera = Build.Add<Camera>("CharacterCamera", panel);
            dialogue.Camera.targetTexture = new RenderTexture(512, 512, 24);
            dialogue.CancelHoldBar = HoldBar(panel);
            dialogue.GameModeScreenAnimator = Build.Ui<Animator>("GameModeScreen", panel);
            dialogue.GamemodeText = Build.Text("GamemodeText", dialogue.GameModeScreenAnimator.transform);
            dialogue.GameModeScreenTime = 2;
            dialogue.CampaignGameplayAudioBank = new AssetReference("Campaign_Gameplay");
            dialogue.CampaignRaceName = new LocalizedString("Campaign", "Race");
            dialogue.CampaignLapsRaceName = new LocalizedString("Campaign", "Laps Race");
            dialogue.CampaignHazardsRaceName = new LocalizedString("Campaign", "Hazards Race");
            dialogue.EscapeRoomName = new LocalizedString("Campaign", "Escape Room");
            dialogue.BossFightName = new LocalizedString("Campaign", "Boss Fight");
            dialogue.EndlessFalconName = new LocalizedString("Campaign", "Endless Falcon");
            dialogue.EndlessFrogName = new LocalizedString("Campaign", "Endless Frog");
            Log(dialogue, "[campaign] ", dialogue.DialogueBox.CharacterNameText, dialogue.DialogueBox.DialogueText, dialogue.GamemodeText);
            return dialogue;
        }

        /// <summary>A character's text box (hidden until it shows a line): the character's spot, name and line.</summary>
        public static CutsceneCharacterTextBox TextBox(Transform parent)
        {
            CutsceneCharacterTextBox box = Build.Ui<CutsceneCharacterTextBox>("DialogueBox", parent, false);
            Transform root = box.transform;
            box.DialogueBoxAnimator = box.With<Animator>();
            box.CharacterSpot = Build.Object("CharacterSpot", root).transform;
            box.CharacterBox = Build.Object("CharacterBox", root);
            box.CharacterNameBox = Build.Object("CharacterNameBox", root);
            box.CharacterNameText = Build.Text("CharacterName", box.CharacterNameBox.transform);
            box.DialogueText = Build.Text("DialogueText", root);
            box.Divider = Build.Object("Divider", root);
            box.Ornament = Build.Object("Ornament", root);
            box.Background = Build.Object("Background", root);
            return box;
        }

        /// <summary>The bar that fills while the skip key is held.</summary>
        public static PauseHoldBar HoldBar(Transform parent)
        {
            PauseHoldBar bar = Build.Ui<PauseHoldBar>("CancelHoldBar", parent);
            bar.Animator = bar.With<Animator>();
            bar.HoldBar = Build.Image("HoldBar", bar.transform);
            return bar;
        }

        public static void Log(Component owner, string prefix, params TMPro.TMP_Text[] texts)
        {
            TextLog log = owner.With<TextLog>();
            log.Prefix = prefix;
            log.Watched.AddRange(texts);
        }
    }
}
