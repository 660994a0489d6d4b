// The tutorials' game-mode prefabs (MatchManagers lists them by game mode) and the stage's tutorial prompts. The basic
// tutorial (RaceTutorial) is a race: RaceTutorialManager with the race HUD and its tutorial dialogue. The advanced
// tutorials (one prefab for every mechanic and item tutorial) hold MechanicTutorialManager with MechanicTutorialMatchHUD:
// the dialogue with its video panel, the goals, the timer, the restart and skip prompts, the runner's HUD and the footer.
// The Metro stage holds the TutorialPromptsManager with its action prompts, shown when the simulation asks. The
// tutorials' texts are the "TutorialStrings" table; each dialogue's video is a blank clip. A TextLog prints what the
// HUDs and prompts show: "[hud] DialogueTitle: …", "[hud] DialogueLabel: …", "[hud] Goal1: …", "[hud] CurrentTime: …"
// (the timer's seconds), "[stage] AbilityOne: …".
using System.Collections.Generic;
using Player.Profile;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Video;

namespace Player.Match
{
    public static class TutorialModes
    {
        public const string RaceTutorialPrefab = "Assets/Prefabs/GameModes/RaceTutorialGameMode.prefab";
        public const string MechanicTutorialPrefab = "Assets/Prefabs/GameModes/MechanicTutorialGameMode.prefab";
        public const string Table = "TutorialStrings";
        public const int GoalSlots = 3;

        public static void Register()
        {
            LocalizationSettings.RegisterStringTable("en", Table, new Dictionary<string, string>
            {
                { "BasicTutorialIntroTitle", "Welcome, runner" }, { "BasicTutorialIntro1", "Run to the right and finish a lap." },
                { "BasicTutorialIntro2", "The signs on the way show your moves." },
                { "BasicTutorialRaceTitle", "Your first race" }, { "BasicTutorialRace1", "Leave the others off the screen to win a round." },
                { "BuildingSpeedTutorialTitle", "Building speed" }, { "BuildingSpeedTutorial1", "Keep running to build up speed." },
                { "BuildingSpeedTutorial2", "Now keep that speed through the whole stretch." }, { "BuildingSpeedGoal", "Reach a checkpoint" },
                { "SwitchingDirectionsTutorialTitle", "Switching directions" }, { "SwitchingDirectionsTutorial1", "Turn around without losing speed." },
                { "SwitchingDirectionsGoal", "Reach a checkpoint" },
                { "RocketTutorialTitle", "Rockets" }, { "RocketTutorial1", "Fire a rocket at the runner ahead." }, { "RocketGoal", "Reach a checkpoint" },
                { "FreezeRayTutorialTitle", "Freeze ray" }, { "FreezeRayTutorial1", "Freeze the runner ahead." }, { "FreezeRayGoal", "Reach a checkpoint" },
                { "PromptAbilityOne", "Use your item" }, { "PromptSpecial", "Use your special" }, { "Mechanics", "Mechanics" }, { "Items", "Items" }
            });
            TutorialDialoguesData dialogues = Scenes.Data<TutorialDialoguesData>("TutorialDialoguesData");
            foreach (TutorialSectionDialogue dialogue in dialogues.Dialogues)
            {
                if (dialogue.VideoReference != null && dialogue.VideoReference.RuntimeKeyIsValid())
                {
                    string key = dialogue.VideoReference.AssetGUID;
                    EngineHost.RegisterAsset(key, () => new VideoClip(System.IO.Path.GetFileNameWithoutExtension(key), 10));
                }
            }
            Scenes.Prefab(RaceTutorialPrefab, BuildRaceTutorial);
            Scenes.Prefab(MechanicTutorialPrefab, BuildMechanicTutorial);
            Scenes.Extend(Scenes.GameManagerPrefab, root => root.GetComponentInChildren<StellarSimulationSystem>(true).With<TutorialSimulation>());
            Scenes.Extend("MetroStage", root => StagePrompts(root.transform));
        }

        private static GameObject BuildRaceTutorial()
        {
            RaceTutorialManager manager = GameModes.Race<RaceTutorialManager, RaceMatchHUD>("RaceTutorialGameMode");
            RaceMatchHUD hud = (RaceMatchHUD)manager.GameModeHUDs[0];
            hud.DialogueHUD = Dialogue<TutorialDialogueHUD>(hud.transform);
            return manager.gameObject;
        }

        private static GameObject BuildMechanicTutorial()
        {
            MechanicTutorialManager manager = Build.Add<MechanicTutorialManager>("MechanicTutorialGameMode");
            GameObject root = manager.gameObject;
            MechanicTutorialMatchHUD hud = MatchHud.Hud<MechanicTutorialMatchHUD>(root, 1);
            manager.GameModeHUDs = new StellarGameModeHUD[] { hud };
            Transform parent = hud.transform;
            hud.CharacterHUD = MatchHud.CharacterHUD("CharacterHUD", parent);
            hud.Footer = Build.Object("Footer", parent);
            hud.RestartPrompt = GameModes.Prompt("RestartPrompt", hud.Footer.transform);
            hud.SkipPrompt = GameModes.Prompt("SkipPrompt", hud.Footer.transform);
            hud.Timer = Build.Ui<MechanicTutorialTimer>("Timer", parent);
            hud.Timer.CurrentTimeText = Build.Text("CurrentTime", hud.Timer.transform);
            hud.Timer.TimerBar = Build.Image("TimerBar", hud.Timer.transform);

            MechanicTutorialGoalsHUD goals = hud.GoalsHUD = Build.Ui<MechanicTutorialGoalsHUD>("Goals", parent, false);
            goals.GoalsContainer = Build.Ui<RectTransform>("GoalsContainer", goals.transform);
            goals.DiagonalMenu = goals.With<DiagonalMenu>();
            goals.DiagonalMenu.ElementParent = goals.GoalsContainer;
            goals.GoalsBackgroundSmall = Build.Object("BackgroundSmall", goals.transform);
            goals.GoalsBackgroundMid = Build.Object("BackgroundMid", goals.transform);
            goals.GoalsBackgroundFull = Build.Object("BackgroundFull", goals.transform);
            TextLog log = Log(root, "[hud] ");
            log.Watched.Add(hud.Timer.CurrentTimeText);
            for (int i = 0; i < GoalSlots; i++)
            {
                GameObject slot = Build.Ui<RectTransform>("GoalSlot" + i, goals.GoalsContainer, false).gameObject;
                log.Watched.Add(Build.Text("Goal" + (i + 1), slot.transform));
            }

            MechanicTutorialDialogueHUD dialogue = Dialogue<MechanicTutorialDialogueHUD>(parent);
            hud.DialogueHUD = dialogue;
            Transform panel = dialogue.GetPanel().transform;
            dialogue.DialoguesPanel = Build.Object("DialoguesPanel", panel);
            dialogue.FullScreenVideoPanel = Build.Object("FullScreenVideoPanel", panel, false);
            dialogue.VideoPlayer = Build.Add<VideoPlayer>("VideoPlayer", panel, false);
            dialogue.VideoOutputs = new[] { Build.Image("VideoOutput", dialogue.DialoguesPanel.transform).gameObject, Build.Image("FullScreenVideoOutput", dialogue.FullScreenVideoPanel.transform).gameObject };
            return root;
        }

        /// <summary>A tutorial dialogue HUD of type T: a screen whose panel (hidden until a dialogue shows) holds the
        /// dialogue's title and text, which the mode's log prints.</summary>
        private static T Dialogue<T>(Transform parent) where T : TutorialDialogueHUD
        {
            T dialogue = Build.Ui<T>("DialogueHUD", parent);
            Transform panel = Build.Ui<RectTransform>("Panel", dialogue.transform, false);
            dialogue.DialoguesData = Scenes.Data<TutorialDialoguesData>("TutorialDialoguesData");
            dialogue.DialogueTitle = Build.Text("DialogueTitle", panel);
            dialogue.DialogueLabel = Build.Text("DialogueLabel", panel);
            TextLog log = Log(parent.root.gameObject, "[hud] ");
            log.Watched.Add(dialogue.DialogueTitle);
            log.Watched.Add(dialogue.DialogueLabel);
            return dialogue;
        }

        /// <summary>The stage's tutorial prompts (hidden until the simulation shows them): an action prompt for each of
        /// the runner's actions, with its text and button icon.</summary>
        private static void StagePrompts(Transform parent)
        {
            TutorialPromptsManager prompts = Build.Add<TutorialPromptsManager>("TutorialPrompts", parent);
            prompts.PromptsVisuals = Build.Object("PromptsVisuals", prompts.transform, false);
            TextLog log = Log(prompts.gameObject, "[stage] ");
            foreach (Quantum.InputFlag action in new[] { Quantum.InputFlag.AbilityOne, Quantum.InputFlag.Special })
            {
                TutorialActionPrompt prompt = Build.Add<TutorialActionPrompt>(action + "Prompt", prompts.PromptsVisuals.transform);
                prompt.Action = action;
                prompt.LocalizedText = new LocalizedString(Table, "Prompt" + action);
                prompt.ActionText = Build.Add<TextMeshPro>(action.ToString(), prompt.transform);
                prompt.ActionSprite = Build.Add<SpriteRenderer>("Icon", prompt.transform);
                log.Watched.Add(prompt.ActionText);
            }
        }

        /// <summary>The object's TextLog (made on first use) with the prefix.</summary>
        private static TextLog Log(GameObject owner, string prefix)
        {
            TextLog log = owner.GetComponent<TextLog>();
            if (log == null)
            {
                log = Build.Serialized(owner.AddComponent<TextLog>());
                log.Prefix = prefix;
            }
            return log;
        }
    }
}
