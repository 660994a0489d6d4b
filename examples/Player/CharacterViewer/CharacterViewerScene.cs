// The "CharacterViewer" scene, the team's tool for a character's animations and states (the Player loads it with
// --scene CharacterViewer): the GameManager prefab (the viewer starts its simulation when it awakes, so the scene
// holds the managers it runs on), the CharacterViewer with its CPU and world corners, and the viewer's UI: the
// character select (character slots, skins, search bars, confirm), the animation list (its slots and search bar, play
// all and playlist toggles), the play bar (play, pause, step, stop, previous, next), the playlist editor with its
// draggable slots, the animation editor (its tabs and panels in CharacterViewerPanels) and the camera control. The viewer's log prints what the play bar,
// the character select, the animation list and the playlist show (as "[viewer] name: text"). The tool has no keys:
// --clicks (Pointer) clicks it. The simulation's part of the viewer's game is CharacterViewerSimulation's.
using System.Linq;
using Player.Profile;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player.CharacterViewerTool
{
    public static class CharacterViewerScene
    {
        public const string Name = "CharacterViewer";

        /// <summary>Slots each list of the viewer has (the data has fewer characters, skins and animations).</summary>
        private const int SlotCount = 6;

        public static void Register()
        {
            CharacterViewerPanels.RegisterExtraSettings();
            CharacterViewerData data = Scenes.Data<CharacterViewerData>("CharacterViewerData");
            foreach (CharacterDetails character in Scenes.Data<CharactersDetails>("CharactersDetails").Characters)
            {
                string icon = string.Format(data.CharactersIconsPath, character.CharacterID.Value);
                EngineHost.RegisterAsset(icon, () => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
            }
            QuantumGame.HostSystems.Add((runtime, simulation) => new CharacterViewerSimulation { Enabled = Object.FindAnyObjectByType<CharacterViewer>() != null });
            Scenes.Scene(Name, () =>
            {
                GameObject gameManager = Object.Instantiate((GameObject)EngineHost.LoadAsset(Scenes.GameManagerPrefab));
                gameManager.name = "GameManager";
                // The viewer spawns its characters itself: the local race's part of the simulation stays out.
                Object.DestroyImmediate(gameManager.GetComponentInChildren<Player.Match.RaceSimulation>(true));
                CharacterViewer viewer = Build.Add<CharacterViewer>(Name);
                Transform root = viewer.transform;
                viewer.CharacterViewerData = data;
                viewer.CharactersDetails = Scenes.Data<CharactersDetails>("CharactersDetails");
                viewer.SimulatedInputMapping = Scenes.Data<ControllerMapping>("CharacterViewerInputMapping");
                viewer.InstigatorGameEntityDataRef = (GameEntityDataAsset)EngineHost.LoadAsset("Assets/Resources/DB/CharacterViewer/Instigator.asset");
                viewer.InstigatorAttackDatasPoolRef = new AssetRefAttackDatasPool { Id = ((AttackDatasPoolAsset)EngineHost.LoadAsset("Assets/Resources/DB/CharacterViewer/InstigatorAttacks.asset")).Settings.Guid };
                viewer.MatchData = new MatchData { StageID = StageID.Metro, StageLayout = "Default" };
                viewer.MatchData.MatchRules.GameMode = GameModeID.Training;
                viewer.LocalPlayers.Add(StellarPlayer.GetOnePlayerList(CharacterID.SpeedRunner)[0]);
                viewer.ViewerCPU = Build.Add<CharacterViewerCPU>("ViewerCPU", root);
                viewer.ViewerCPU.CharacterViewer = viewer;
                viewer.WorldTopLeft = Build.Object("WorldTopLeft", root).transform;
                viewer.WorldBottomRight = Build.Object("WorldBottomRight", root).transform;
                viewer.WorldZero = Build.Object("WorldZero", root).transform;

                Transform ui = Build.Ui<Canvas>("ViewerUI", root).transform;
                CharacterViewerAnimationList list = Build.Ui<CharacterViewerAnimationList>("AnimationList", ui);
                CharacterViewerAnimationPlayBar bar = Build.Ui<CharacterViewerAnimationPlayBar>("PlayBar", ui);
                CharacterViewerAnimationEditor editor = Editor(ui, viewer);
                CharacterViewerCameraControl camera = Build.Ui<CharacterViewerCameraControl>("CameraControl", ui);
                camera.Animator = camera.With<Animator>();
                camera.StillCameraPosition = Build.Object("StillCameraPosition", camera.transform).transform;
                AnimationList(list, viewer, bar);
                PlayBar(bar, viewer, list, editor, camera);
                list.PlaylistEditor = Playlist(ui, list);
                viewer.AnimationFinished.AddListener(() => list.PlayNext());

                TextLog log = viewer.gameObject.AddComponent<TextLog>();
                log.Prefix = "[viewer] ";
                log.Watched.AddRange(new[] { bar.NameText, bar.FramesText });
                log.Watched.AddRange(list.AnimationButtons.SlotsContainer.GetComponentsInChildren<TMP_Text>(true).Concat(list.PlaylistEditor.PlayList.SlotsContainer.GetComponentsInChildren<TMP_Text>(true)).Where(t => t.name.EndsWith("Name")));
                CharacterSelect(ui, viewer, list, log);
                CharacterViewerPanels.Add(editor, log);
                return viewer.gameObject;
            });
        }

        internal static Button Button(string name, Transform parent, UnityAction clicked)
        {
            Button button = Build.Button(name, parent, name);
            button.onClick.AddListener(clicked);
            return button;
        }

        /// <summary>A toggle button: its selected and deselected buttons (each a Button that toggles it).</summary>
        internal static CustomToggleButton Toggle(string name, Transform parent, UnityAction toggled)
        {
            CustomToggleButton toggle = Build.Ui<CustomToggleButton>(name, parent);
            toggle.SelectedButton = Button("Selected", toggle.transform, () => toggle.Toggle(false)).gameObject;
            toggle.DeselectedButton = Button("Deselected", toggle.transform, () => toggle.Toggle(true)).gameObject;
            toggle.OnToggleEvent.AddListener(toggled);
            return toggle;
        }

        private static TMP_InputField SearchBar(string name, Transform parent, UnityAction changed)
        {
            TMP_InputField field = Build.Ui<TMP_InputField>(name, parent);
            field.onValueChanged.AddListener(_ => changed());
            return field;
        }

        /// <summary>A list of draggable slots, each holding an animation element of type T.</summary>
        private static CharacterViewerDragDropList SlotList<T>(string name, string label, Transform parent, System.Action<T, CharacterViewerDragDropItemSlot> element) where T : CharacterViewerAnimationListElement
        {
            CharacterViewerDragDropList list = Build.Ui<CharacterViewerDragDropList>(name, parent);
            list.UICanvas = Build.Ui<Canvas>("Canvas", list.transform);
            list.SlotsContainer = Build.Ui<RectTransform>("Slots", list.transform).gameObject;
            for (int i = 0; i < SlotCount; i++)
            {
                CharacterViewerDragDropItemSlot slot = Build.Ui<CharacterViewerDragDropItemSlot>("Slot" + i, list.SlotsContainer.transform, false);
                slot.UICanvas = list.UICanvas;
                slot.CanvasGroup = slot.With<CanvasGroup>();
                slot.ItemContainer = Build.Ui<RectTransform>("Item", slot.transform);
                slot.TopCover = Build.Object("TopCover", slot.transform, false);
                slot.TopJoint = Build.Object("TopJoint", slot.transform, false);
                slot.BottomCover = Build.Object("BottomCover", slot.transform, false);
                slot.BottomJoint = Build.Object("BottomJoint", slot.transform, false);
                T item = slot.ItemContainer.With<T>();
                item.NameText = Build.Text(label + i + "Name", item.transform);
                element(item, slot);
                slot.Item = item;
            }
            return list;
        }

        private static void AnimationList(CharacterViewerAnimationList list, CharacterViewer viewer, CharacterViewerAnimationPlayBar bar)
        {
            Transform root = list.transform;
            list.CharacterViewer = viewer;
            list.AnimationPlayBar = bar;
            list.Animator = list.With<Animator>();
            list.AnimationButtons = SlotList<CharacterViewerStateAnimationElement>("AnimationButtons", "Animation", root, (item, slot) =>
            {
                item.Animator = item.With<Animator>();
                item.IndexText = Build.Text("IndexText", item.transform);
                item.Button = Button("Button", item.transform, item.SelectAnimation);
            });
            list.ScrollviewContent = Build.Ui<RectTransform>("ScrollviewContent", root);
            list.Scrollbar = Build.Ui<Scrollbar>("Scrollbar", root);
            list.ScrollHandle = Build.Object("ScrollHandle", root);
            list.SearchBar = SearchBar("SearchBar", root, list.ShowAnimationList);
            list.PlayAllToggle = Toggle("PlayAll", root, list.TogglePlayAll);
            list.EditPlayAllToggle = Toggle("EditPlayAll", root, () => list.TogglePlaylistEditor(list.EditPlayAllToggle));
        }

        private static void PlayBar(CharacterViewerAnimationPlayBar bar, CharacterViewer viewer, CharacterViewerAnimationList list, CharacterViewerAnimationEditor editor, CharacterViewerCameraControl camera)
        {
            Transform root = bar.transform;
            bar.CharacterViewer = viewer;
            bar.AnimationList = list;
            bar.AnimationEditor = editor;
            bar.CameraControl = camera;
            bar.Animator = bar.With<Animator>();
            bar.IndexText = Build.Text("IndexText", root);
            bar.NameText = Build.Text("AnimationName", root);
            bar.FramesText = Build.Text("Frames", root);
            bar.PlayButton = Button("Play", root, bar.PlayStateAnimation).gameObject;
            bar.PauseButton = Button("Pause", root, bar.StartFrameByFrame).gameObject;
            bar.AdvanceFrameButton = Button("AdvanceFrame", root, bar.AdvanceFramebyFrame);
            bar.AdvanceFrameButton.interactable = false;
            Button("Stop", root, bar.StopStateAnimation);
            Button("Previous", root, bar.PreviousAnimation);
            Button("Next", root, bar.NextAnimation);
        }

        /// <summary>The animation editor's buttons and panels' animators (its tabs open only from its edit button).</summary>
        private static CharacterViewerAnimationEditor Editor(Transform parent, CharacterViewer viewer)
        {
            CharacterViewerAnimationEditor editor = Build.Ui<CharacterViewerAnimationEditor>("AnimationEditor", parent);
            Transform root = editor.transform;
            editor.CharacterViewer = viewer;
            editor.EditButton = Button("Edit", root, editor.OpenEditor);
            editor.CloseButton = Button("Close", root, editor.CloseEditor);
            editor.CloseButton.gameObject.SetActive(false);
            editor.EditorAnimator = editor.With<Animator>();
            editor.TabAnimator = Build.Add<Animator>("Tabs", root);
            editor.AnimationIdLabel = Build.Text("AnimationIdLabel", root);
            editor.Warning = Build.Object("Warning", root, false);
            editor.WarningAnimator = editor.Warning.AddComponent<Animator>();
            return editor;
        }

        private static CharacterViewerPlaylistEditor Playlist(Transform parent, CharacterViewerAnimationList list)
        {
            CharacterViewerPlaylistEditor editor = Build.Ui<CharacterViewerPlaylistEditor>("PlaylistEditor", parent);
            Transform root = editor.transform;
            editor.AnimationList = list;
            editor.Animator = editor.With<Animator>();
            editor.PlayList = SlotList<CharacterViewerPlaylistElement>("PlayList", "Playlist", root, (item, slot) =>
            {
                item.Animator = item.With<Animator>();
                item.IndexText = Build.Text("IndexText", item.transform);
                item.LabelInput = Build.Ui<TMP_InputField>("LabelInput", item.transform);
            });
            editor.EditorToggleButton = list.EditPlayAllToggle;
            editor.AnimationListCover = Build.Object("AnimationListCover", Build.Object("Covers", root).transform, false);
            editor.PlayAllButton = Button("PlayAll", root, editor.PlayAll).gameObject;
            Button("Reset", root, editor.ResetPlayAllList);
            editor.ScrollviewContent = Build.Ui<RectTransform>("ScrollviewContent", root);
            editor.Scrollbar = Build.Ui<Scrollbar>("Scrollbar", root);
            editor.UpperTrigger = Build.Object("UpperTrigger", root, false);
            editor.LowerTrigger = Build.Object("LowerTrigger", root, false);
            editor.Warning = Build.Object("Warning", root, false);
            editor.WarningAnimator = editor.Warning.AddComponent<Animator>();
            return editor;
        }

        private static void CharacterSelect(Transform parent, CharacterViewer viewer, CharacterViewerAnimationList list, TextLog log)
        {
            CharacterViewerCharacterSelect select = Build.Ui<CharacterViewerCharacterSelect>("CharacterSelect", parent);
            Transform root = select.transform;
            select.CharacterViewer = viewer;
            select.AnimationList = list;
            select.CharacterSelectAnimator = select.With<Animator>();
            select.LoadingScreenAnimator = Build.Add<Animator>("LoadingScreen", root);
            select.CharacterSearchBar = SearchBar("CharacterSearchBar", root, select.SearchCharacter);
            select.SkinsSearchBar = SearchBar("SkinsSearchBar", root, select.SearchSkin);
            select.CharacterGrid = Build.Object("CharacterGrid", root);
            for (int i = 0; i < SlotCount; i++)
            {
                CharacterViewerCharacterSelectSlot slot = Build.Ui<CharacterViewerCharacterSelectSlot>("Character" + i, select.CharacterGrid.transform, false);
                slot.Animator = slot.With<Animator>();
                slot.NameLabel = Build.Text("Character" + i + "Name", slot.transform);
                slot.CharacterIcon = Build.Image("CharacterIcon", slot.transform);
                Button("Button", slot.transform, slot.Select);
            }
            select.SkinsList = Build.Object("SkinsList", root);
            for (int i = 0; i < SlotCount; i++)
            {
                CharacterViewerSkinSelectSlot slot = Build.Ui<CharacterViewerSkinSelectSlot>("Skin" + i, select.SkinsList.transform, false);
                slot.Animator = slot.With<Animator>();
                slot.NameText = Build.Text("Skin" + i + "Name", slot.transform);
                slot.IndexText = Build.Text("IndexText", slot.transform);
                slot.Button = Button("Button", slot.transform, slot.Select);
            }
            log.Watched.AddRange(select.CharacterGrid.GetComponentsInChildren<TMP_Text>(true).Concat(select.SkinsList.GetComponentsInChildren<TMP_Text>(true)).Where(t => t.name.EndsWith("Name")));
            select.ToggleButton = Toggle("CharacterSelectToggle", root, select.ToggleCharacterSelect);
            select.ToggleButton.IsOn = true;
            select.CharacterIcon = Build.Image("CharacterIcon", root);
            select.AnimationListCover = Build.Object("AnimationListCover", Build.Object("Covers", root).transform);
            Button("Confirm", root, select.ConfirmCharacter);
        }
    }
}
