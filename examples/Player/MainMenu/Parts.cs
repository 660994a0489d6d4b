// Parts that the menu screens repeat: a hub sub panel, a set of player highlights, a menu character spawner, and the
// menu characters' prefabs (one a costume of CharactersDetails: a root whose first child has the Animator that
// FileLoadingManager.SpawnBasicCharacter drives) with their render sprites (blank), and the sounds of the menu
// screens and the characters' catch phrases (in the FMOD stand-in's "Master" bank, as the start's AudioBanks registers
// its own).
using FMODUnity;
using UnityEngine;

namespace Player.Menus
{
    public static class Parts
    {
        private static readonly string[] CharacterPrefabs =
        {
            "Characters/SpeedRunner.prefab", "Characters/SpeedRunner_Gold.prefab", "Characters/Unic.prefab",
            "Characters/Unic_Pink.prefab", "Characters/Hothead.prefab", "Characters/Moonraker.prefab"
        };

        private static readonly string[] Sounds = { "CharSelectStart", "CostumeChange", "PlayerReady" };
        private static readonly string[] Characters = { "SpeedRunner", "Unic", "Hothead" };

        public static void Register()
        {
            foreach (string sound in Sounds)
            {
                RuntimeManager.RegisterEvent("Master", "event:/Sound Effects/UI/" + sound);
            }
            foreach (string character in Characters)
            {
                RuntimeManager.RegisterEvent("Master", "event:/Dialogue/" + character + "/CatchPhrase");
            }
            foreach (string key in CharacterPrefabs)
            {
                Scenes.Prefab(key, () =>
                {
                    GameObject character = Build.Object(System.IO.Path.GetFileNameWithoutExtension(key));
                    Build.Add<Animator>("Model", character.transform);
                    return character;
                });
                string render = key.Replace(".prefab", "_Render.png");
                EngineHost.RegisterAsset(render, () => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
            }
        }

        /// <summary>Prints what the player sees change in the main menu (nothing is drawn here): the current screen, the
        /// character and level selectors and the texts it watches, as "[menu] screen: ID" and "[menu] name: state".</summary>
        public class MenuLog : MonoBehaviour
        {
            public global::MainMenu MainMenu;
            public System.Collections.Generic.List<TMPro.TMP_Text> Watched = new System.Collections.Generic.List<TMPro.TMP_Text>();
            private string screen;
            private readonly System.Collections.Generic.Dictionary<TMPro.TMP_Text, string> texts = new System.Collections.Generic.Dictionary<TMPro.TMP_Text, string>();
            private readonly System.Collections.Generic.Dictionary<Object, string> selectors = new System.Collections.Generic.Dictionary<Object, string>();

            private void LateUpdate()
            {
                if (MainMenu.CurrentScreenID != screen)
                {
                    screen = MainMenu.CurrentScreenID;
                    Debug.Log("[menu] screen: " + screen);
                }
                CharacterSelectBase characterSelect = MainMenu.CurrentCharacterSelect;
                if (characterSelect != null && characterSelect.ScreenActive)
                {
                    foreach (CharacterSelector selector in characterSelect.SelectorsManager.Selectors)
                    {
                        Show(selector, "selector " + selector.SelectorNumber, !selector.Enabled ? "free" : (selector.IsCPU ? "CPU difficulty " + selector.CPUDifficulty : "player " + selector.PlayerIndex)
                            + ", " + (selector.RandomCharacter ? "random" : selector.CharacterID.Value + " costume " + selector.CharacterCostume) + ", " + selector.Location + (selector.Ready ? ", ready" : ""));
                    }
                }
                if (screen != null && MainMenu.GetMainMenuScreen(screen) is LevelSelectBase levelSelect && levelSelect.ScreenActive)
                {
                    foreach (LevelSelector selector in levelSelect.Selectors)
                    {
                        Show(selector, "level selector " + selector.SelectorNumber, !selector.Enabled ? (selector.IsCPU ? "CPU" : "free") : "player " + selector.PlayerIndex
                            + ", " + (selector.RandomLevel ? "random" : selector.LevelID.Value) + (selector.Ready ? ", ready" : ""));
                    }
                }
                foreach (TMPro.TMP_Text text in Watched)
                {
                    if (text.isActiveAndEnabled && (!texts.TryGetValue(text, out string shown) || shown != text.text))
                    {
                        texts[text] = text.text;
                        Debug.Log("[menu] " + text.name + ": " + text.text);
                    }
                }
            }

            private void Show(Object owner, string name, string state)
            {
                if (!selectors.TryGetValue(owner, out string shown) || shown != state)
                {
                    selectors[owner] = state;
                    Debug.Log("[menu] " + name + ": " + state);
                }
            }
        }

        /// <summary>The main menu's MenuLog (made on first use).</summary>
        public static MenuLog Log(GameObject mainMenuRoot)
        {
            MenuLog log = mainMenuRoot.GetComponent<MenuLog>();
            if (log == null)
            {
                log = mainMenuRoot.AddComponent<MenuLog>();
                log.MainMenu = mainMenuRoot.GetComponent<global::MainMenu>();
            }
            return log;
        }

        /// <summary>A MainMenuSubPanel of type T (inactive until shown) with its StellarUIAnimator, CanvasGroup and navigator.</summary>
        public static T SubPanel<T>(string name, Transform parent, UINavigator.NavigationStyles style) where T : MainMenuSubPanel
        {
            T panel = Build.Ui<T>(name, parent);
            panel.Animator = Start.MainMenuScene.UiAnimator("Animator", panel.transform);
            panel.CanvasGroup = panel.With<CanvasGroup>();
            panel.UINavigator = Build.Navigator("Options", panel.transform, style);
            return panel;
        }

        /// <summary>Player highlights: one MenuPlayerHighlight for each player that can use the menu, each with a marker place
        /// for each of them.</summary>
        public static MenuPlayersHighlight Highlights(string name, Transform parent, int count)
        {
            MenuPlayersHighlight highlights = Build.Ui<MenuPlayersHighlight>(name, parent);
            for (int i = 0; i < count; i++)
            {
                MenuPlayerHighlight highlight = Build.Ui<MenuPlayerHighlight>("Highlight" + i, highlights.transform, false);
                highlight.RectTransform = highlight.GetComponent<RectTransform>();
                highlight.Animator = highlight.With<Animator>();
                highlight.Marker = Build.Object("Marker", highlight.transform);
                for (int j = 0; j < count; j++)
                {
                    highlight.MarkerPlaces.Add(Build.Object("MarkerPlace" + j, highlight.transform).transform);
                }
                highlights.Highlights.Add(highlight);
            }
            return highlights;
        }

        /// <summary>A player's options (inactive until opened): block, unblock, report, the player's platform profile and
        /// "you", in the navigator that PlayerListOptions.SetOptions shows them in.</summary>
        public static PlayerListOptions PlayerOptions(Transform parent)
        {
            PlayerListOptions options = Build.Ui<PlayerListOptions>("Options", parent, false);
            options.Navigator = Build.Navigator("Navigator", options.transform);
            options.BlockPlayerOption = Build.Element<UINavigationElement>("Block", options.Navigator);
            options.UnblockPlayerOption = Build.Element<UINavigationElement>("Unblock", options.Navigator);
            options.ReportPlayerOption = Build.Element<UINavigationElement>("Report", options.Navigator);
            options.OpenPlayerProfileOption = Build.Element<UINavigationElement>("Profile", options.Navigator);
            options.YouOption = Build.Element<UINavigationElement>("You", options.Navigator);
            return options;
        }

        public static MainMenuCharacterSpawner CharacterSpawner(string name, Transform parent)
        {
            MainMenuCharacterSpawner spawner = Build.Add<MainMenuCharacterSpawner>(name, parent);
            spawner.StartingTransform = spawner.transform;
            spawner.CharacterSpots = Build.Object("CharacterSpots", spawner.transform).transform;
            spawner.SkinChangeVFX = Build.Object("SkinChangeVFX", spawner.transform, false);
            spawner.QuestionMarkObject = Build.Add<Animator>("QuestionMark", spawner.transform);
            return spawner;
        }
    }
}
