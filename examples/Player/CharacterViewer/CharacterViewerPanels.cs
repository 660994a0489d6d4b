// The character viewer's animation editor panels (CharacterViewerScene adds them to its AnimationEditor), which its
// Edit button opens on the general tab and its tab toggles switch: the general settings (the animation's state, picked
// from a state dropdown, its loops, duration, delay, start frame, damage and fall speed, and the general extra
// settings), the position settings (the position map with the character's and the CPU's icons, which a drag places,
// the icons' tooltip and the CPU toggle), the CPU settings (the CPU's initial state and damage, and its actions: a
// state played from a frame, so many times; the CPU extra settings) and the input settings (the timeline, whose frame
// a drag of its slider picks, the key frames made there, the keys and sticks held from a key frame on). The extra
// settings are prefabs that the viewer instantiates from its data (CharacterViewerData's ExtraSettings). A state
// dropdown is a StateDropdown with its TMP_Dropdown and StateSearchBar; a click opens its list, a click on an item
// picks it. The viewer's log prints the state picked, the CPU actions' states, the timeline's frame and the map
// tooltip's coordinates. Sizes and places are the scene's: a map 200 wide for a world 40 wide, a timeline of 140 frames
// (frame marks every 20 frames) 140 wide.
using System.Reflection;
using Player.Profile;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player.CharacterViewerTool
{
    public static class CharacterViewerPanels
    {
        public const string GeneralExtraSettings = "Assets/Prefabs/CharacterViewer/GeneralExtraSettings.prefab";
        public const string CPUExtraSettings = "Assets/Prefabs/CharacterViewer/CPUExtraSettings.prefab";

        /// <summary>CPU actions, extra settings and key frames that the panels hold at most.</summary>
        private const int ElementCount = 3;
        private const int KeyFrameCount = 8;

        /// <summary>Frames the timeline shows (the RectTransformHorizontalExpander's least), one unit of its width each.</summary>
        private const int TimelineFrames = 140;

        public static void RegisterExtraSettings()
        {
            Scenes.Prefab(GeneralExtraSettings, () => ExtraSettings(CharacterViewerPanelType.GeneralSettings));
            Scenes.Prefab(CPUExtraSettings, () => ExtraSettings(CharacterViewerPanelType.CPUSettings));
        }

        public static void Add(CharacterViewerAnimationEditor editor, TextLog log)
        {
            Tabs(editor);
            General(editor, log);
            Position(editor, log);
            CPU(editor, log);
            Inputs(editor, log);
        }

        private static TMP_InputField Field(string name, Transform parent, System.Action<TMP_InputField> changed)
        {
            TMP_InputField field = Build.Ui<TMP_InputField>(name, parent);
            field.onEndEdit.AddListener(_ => changed(field));
            return field;
        }

        /// <summary>A spinner showing 0, its buttons unwired (ExtraSettingsWiring.Wire wires them).</summary>
        private static InputFieldSpinner Spinner(string name, Transform parent)
        {
            InputFieldSpinner spinner = Build.Ui<InputFieldSpinner>(name, parent);
            spinner.InputField = Build.Ui<TMP_InputField>("Value", spinner.transform);
            spinner.InputField.text = "0";
            spinner.IncreaseButton = Build.Button("Increase", spinner.transform, "+");
            spinner.DecreasetButton = Build.Button("Decrease", spinner.transform, "-");
            return spinner;
        }

        /// <summary>A toggle group of the toggles made after it among its children.</summary>
        private static CustomToggleGroup Group(string name, Transform parent, bool forced)
        {
            CustomToggleGroup group = Build.Ui<CustomToggleGroup>(name, parent);
            group.GroupContainer = group.gameObject;
            group.ForceGroupSelection = forced;
            return group;
        }

        /// <summary>A state dropdown: StateDropdown, TMP_Dropdown and StateSearchBar on one object (clicked to open the
        /// list), the search field and the caption its children; a pick reaches `changed`, a search `filtered` (when
        /// given).</summary>
        private static StateDropdown States(string name, Transform parent, UnityAction changed, UnityAction filtered, out TMP_Dropdown dropdown)
        {
            StateDropdown states = Build.Ui<StateDropdown>(name, parent);
            dropdown = states.With<TMP_Dropdown>();
            StateSearchBar search = states.With<StateSearchBar>();
            search.StateDropdown = states;
            search.Dropdown = dropdown;
            search.Input = Build.Ui<TMP_InputField>("Search", states.transform);
            dropdown.captionText = Build.Text(name + "Label", states.transform);
            dropdown.onValueChanged.AddListener(_ => search.ConfirmSelection());
            search.Input.onValueChanged.AddListener(_ => search.StateSearch());
            states.StateChanged.AddListener(changed);
            if (filtered != null)
            {
                states.FilterUpdated.AddListener(filtered);
            }
            states.StateDropdownUpdated.AddListener(search.UpdateLabel);
            return states;
        }

        private static void Tabs(CharacterViewerAnimationEditor editor)
        {
            Transform group = Group("TabToggles", editor.transform, true).transform;
            CustomToggleButton general = null, position = null, input = null;
            general = CharacterViewerScene.Toggle("GeneralTab", group, () => editor.ShowGeneralTab(general));
            position = CharacterViewerScene.Toggle("PositionTab", group, () => editor.ShowPositionTab(position));
            input = CharacterViewerScene.Toggle("InputTab", group, () => editor.ShowInputTab(input));
            editor.GeneralTabToggle = general;
        }

        /// <summary>The general settings, shown from the start (the editor's first tab; its state dropdown is ready before
        /// the editor opens), with the viewer's general extra settings.</summary>
        private static void General(CharacterViewerAnimationEditor editor, TextLog log)
        {
            CharacterViewerGeneralSettingsPanel panel = Build.Ui<CharacterViewerGeneralSettingsPanel>("GeneralSettings", editor.transform);
            Transform root = panel.transform;
            panel.AnimationEditor = editor;
            editor.GeneralPanel = panel;
            editor.StateDropdown = States("State", root, panel.StateChanged, panel.SelectStateFilter, out panel.StateDropdown);
            log.Watched.Add(panel.StateDropdown.captionText);
            panel.LoopsInput = Field("Loops", root, panel.LoopsChanged);
            panel.DurationInput = Field("Duration", root, panel.DurationChanged);
            panel.PlayAllDelayInput = Field("PlayAllDelay", root, panel.PlayAllDelayChanged);
            panel.StartFrameInput = Field("StartFrame", root, panel.StartFrameChanged);
            panel.DamageInput = Field("Damage", root, panel.DamageChanged);
            panel.FallSpeedInput = Field("FallSpeed", root, panel.FallSpeedChanged);
            panel.AttackDirectionToggleGroup = Group("AttackDirection", root, false);
            CharacterViewerScene.Toggle("AttackLeft", panel.AttackDirectionToggleGroup.transform, () => panel.AttackDirectionChanged(-1));
            CharacterViewerScene.Toggle("AttackRight", panel.AttackDirectionToggleGroup.transform, () => panel.AttackDirectionChanged(1));
            editor.CharacterViewer.GeneralExtraSettingsHeader = Build.Object("ExtraSettingsHeader", root);
            editor.CharacterViewer.GeneralExtraSettingsContainer = Build.Ui<RectTransform>("ExtraSettings", root);
        }

        private static RectTransform Rect(string name, Transform parent, float x, float y, float width = 100, float height = 100)
        {
            RectTransform rect = Build.Ui<RectTransform>(name, parent);
            rect.sizeDelta = new Vector2(width, height);
            rect.localPosition = new Vector3(x, y, 0);
            return rect;
        }

        /// <summary>Sets a corner pair of the map (a private RectCoordinates field), as the scene file gives it.</summary>
        private static void Corners(CharacterViewerPositionMap map, string field, RectTransform topLeft, RectTransform bottomRight)
        {
            System.Type type = typeof(CharacterViewerPositionMap).GetNestedType("RectCoordinates", BindingFlags.NonPublic);
            object corners = System.Activator.CreateInstance(type);
            type.GetField("TopLeft").SetValue(corners, topLeft);
            type.GetField("BottomRight").SetValue(corners, bottomRight);
            typeof(CharacterViewerPositionMap).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(map, corners);
        }

        /// <summary>The position settings: the map of the stage (its corners at ±100, ±50 for the world's at ±20, ±10;
        /// the view as large as the stage), the character's and the CPU's icons on it, the tooltip of the icon last
        /// dropped, and the CPU toggle (no CPU, CPU).</summary>
        private static void Position(CharacterViewerAnimationEditor editor, TextLog log)
        {
            CharacterViewer viewer = editor.CharacterViewer;
            viewer.WorldTopLeft.localPosition = new Vector3(-20, 10, 0);
            viewer.WorldBottomRight.localPosition = new Vector3(20, -10, 0);
            CharacterViewerPositionSettings panel = Build.Ui<CharacterViewerPositionSettings>("PositionSettings", editor.transform, false);
            Transform root = panel.transform;
            panel.AnimationEditor = editor;
            editor.PositionPanel = panel;
            CharacterViewerPositionMap map = Build.Ui<CharacterViewerPositionMap>("PositionMap", root);
            panel.PositionMap = map;
            map.CharacterViewer = viewer;
            map.Content = Rect("Content", map.transform, 0, 0, 200, 100);
            map.MapZero = Rect("MapZero", map.transform, 0, 0);
            Corners(map, "stage", Rect("StageTopLeft", map.transform, -100, 50), Rect("StageBottomRight", map.transform, 100, -50));
            Corners(map, "view", Rect("ViewTopLeft", map.transform, -100, 50), Rect("ViewBottomRight", map.transform, 100, -50));

            CharacterViewerPositioningTooltip tooltip = Build.Ui<CharacterViewerPositioningTooltip>("Tooltip", map.transform);
            tooltip.Map = map;
            tooltip.Viewport = Rect("Viewport", tooltip.transform, 0, 0, 200, 100);
            tooltip.Panel = Rect("Panel", tooltip.transform, 0, 0, 60, 30);
            tooltip.Pointer = Rect("Pointer", tooltip.Panel, 0, 0, 5, 5);
            tooltip.XCoordinateInput = Field("X", tooltip.Panel, _ => tooltip.SetPosition());
            tooltip.YCoordinateInput = Field("Y", tooltip.Panel, _ => tooltip.SetPosition());
            foreach (TMP_InputField coordinate in new[] { tooltip.XCoordinateInput, tooltip.YCoordinateInput })
            {
                coordinate.textComponent = Build.Text(coordinate.name + "Coordinate", coordinate.transform);
                log.Watched.Add(coordinate.textComponent);
            }
            Transform facing = Group("Facing", tooltip.Panel, true).transform;
            CustomToggleButton right = null;
            UnityAction turned = () => tooltip.SetFacingDirection(right.IsOn);
            CharacterViewerScene.Toggle("Left", facing, turned);
            right = CharacterViewerScene.Toggle("Right", facing, turned);
            tooltip.FacingDirectionToggleGroup = facing.GetComponent<CustomToggleGroup>();

            panel.CharacterIcon = Icon("CharacterIcon", map, tooltip, panel.UpdateCharacterPosition);
            panel.CPUIcon = Icon("CPUIcon", map, tooltip, panel.UpdateCharacterPosition);
            Transform spawn = Group("SpawnCPU", root, true).transform;
            CustomToggleButton cpu = null;
            CharacterViewerScene.Toggle("NoCPU", spawn, () => editor.ToggleCPUEditor(cpu));
            cpu = CharacterViewerScene.Toggle("CPU", spawn, () => editor.ToggleCPUEditor(cpu));
            panel.SpawnCPUToggleGroup = spawn.GetComponent<CustomToggleGroup>();
        }

        /// <summary>A map icon (20 units square) that a drag moves; its direction toggle turns it.</summary>
        private static CharacterViewerMapIcon Icon(string name, CharacterViewerPositionMap map, CharacterViewerPositioningTooltip tooltip, UnityAction changed)
        {
            CharacterViewerMapIcon icon = Build.Ui<CharacterViewerMapIcon>(name, map.transform);
            icon.Map = map;
            icon.Tooltip = tooltip;
            icon.IconTransform = (RectTransform)icon.transform;
            icon.IconTransform.sizeDelta = new Vector2(20, 20);
            icon.TopTooltipTransform = Rect("TopTooltip", icon.transform, 0, 30);
            icon.BottomTooltipTransform = Rect("BottomTooltip", icon.transform, 0, -30);
            icon.ContentTransform = Rect("Content", icon.transform, 0, 0, 20, 20);
            icon.Direction = CharacterViewerScene.Toggle("Direction", icon.transform, icon.UpdateFacingDirecction);
            icon.OnChangedValue.AddListener(changed);
            return icon;
        }

        /// <summary>The CPU settings, there from the start (their state dropdowns are ready before the editor opens;
        /// the panel shows and hides by its animator): the initial state and damage, the actions and the CPU extra
        /// settings.</summary>
        private static void CPU(CharacterViewerAnimationEditor editor, TextLog log)
        {
            CharacterViewerCPUSettingsEditor panel = Build.Ui<CharacterViewerCPUSettingsEditor>("CPUSettings", editor.transform);
            Transform root = panel.transform;
            panel.AnimationEditor = editor;
            editor.CPUSettingsEditor = panel;
            panel.Animator = panel.With<Animator>();
            panel.InitialState = States("InitialState", root, panel.StateChanged, panel.SelectStateFilter, out panel.InitialStateDropdown);
            panel.DamageInput = Field("Damage", root, panel.DamageChanged);
            panel.PanelContainer = (RectTransform)root;
            panel.Content = Build.Ui<RectTransform>("Content", root);
            panel.AddButton = CharacterViewerScene.Button("Add", root, panel.AddAction);
            panel.RemoveButton = CharacterViewerScene.Button("Remove", root, panel.RemoveAction);
            panel.ActionListContainer = Build.Object("Actions", root);
            for (int i = 0; i < ElementCount; i++)
            {
                CharacterViewerCPUActionElement action = Build.Ui<CharacterViewerCPUActionElement>("Action" + i, panel.ActionListContainer.transform);
                action.CPUEditor = panel;
                action.Animator = action.With<Animator>();
                // The action's SelectStateFilter sets the dropdown's value, which confirms a pick, whose reset of the
                // search updates the filter again: it is left unwired (wired, a pick never ends).
                action.StateDropdown = States("Action" + i + "State", action.transform, action.StateChanged, null, out action.StateDropdownInput);
                action.StartFrameInputField = Spinner("StartFrame", action.transform);
                ExtraSettingsWiring.Wire(action.StartFrameInputField, action.StartFrameChanged);
                action.LoopsInputField = Spinner("Loops", action.transform);
                ExtraSettingsWiring.Wire(action.LoopsInputField, action.LoopsChanged);
                action.StateNameLabel = Build.Text("Action" + i + "Name", action.transform);
                log.Watched.Add(action.StateDropdownInput.captionText);
                action.HeaderContracted = CharacterViewerScene.Button("Expand", action.transform, () => action.ToggleExpandElement(true)).gameObject;
                action.HeaderExpanded = CharacterViewerScene.Button("Contract", action.transform, () => action.ToggleExpandElement(false)).gameObject;
            }
            editor.CharacterViewer.CPUExtraSettingsHeader = Build.Object("ExtraSettingsHeader", root);
            editor.CharacterViewer.CPUExtraSettingsContainer = Build.Ui<RectTransform>("ExtraSettings", root);
        }

        /// <summary>The input settings: the timeline (a whole-number slider; its handle area and its frame marks
        /// "Frame0"…"Frame140" the timeline's width), the key frames' slider (its handles the second child of its handle
        /// area), the frame shown, the key frame buttons, the sticks and the viewer's simulated keys.</summary>
        private static void Inputs(CharacterViewerAnimationEditor editor, TextLog log)
        {
            CharacterViewerInputSettingPanel panel = Build.Ui<CharacterViewerInputSettingPanel>("InputSettings", editor.transform, false);
            Transform root = panel.transform;
            panel.AnimationEditor = editor;
            editor.InputsPanel = panel;
            panel.Timeline = Build.Ui<Slider>("Timeline", root);
            panel.Timeline.wholeNumbers = true;
            panel.Timeline.handleRect = Rect("Handle", Rect("Handle Slide Area", panel.Timeline.transform, 0, 0, TimelineFrames, 10), 0, 0, 2, 10);
            panel.Timeline.onValueChanged.AddListener(_ => panel.UpdateFrameText());
            RectTransformHorizontalExpander size = Build.Ui<RectTransformHorizontalExpander>("TimelineSize", root);
            size.Timeline = panel.Timeline;
            size.Source = Rect("FrameMarks", root, 0, 0, TimelineFrames, 10);
            for (int frame = 0; frame <= TimelineFrames; frame += 20)
            {
                Rect("Frame" + frame, size.Source, frame - TimelineFrames / 2, 0, 2, 10);
            }
            size.FillBackground = Rect("Fill", root, 0, 0, TimelineFrames, 10);
            panel.TimelineSizeControl = size;
            panel.KeyFramesSlider = Build.Ui<MultipleHandlesSlider>("KeyFrames", root);
            RectTransform area = Rect("Handle Slide Area", panel.KeyFramesSlider.transform, 0, 0, TimelineFrames, 10);
            panel.KeyFramesSlider.handleRect = Rect("Handle", area, 0, 0, 2, 10);
            Transform handles = Build.Ui<RectTransform>("KeyFrameHandles", area);
            for (int i = 0; i < KeyFrameCount; i++)
            {
                Rect("KeyFrame" + i, handles, 0, 0, 2, 10);
            }
            panel.FrameDisplay = Build.Text("FrameDisplay", root);
            log.Watched.Add(panel.FrameDisplay);
            panel.CreateKeyFrameButton = CharacterViewerScene.Button("CreateKeyFrame", root, panel.NewKeyFrame);
            panel.DeleteKeyFrameButton = CharacterViewerScene.Button("DeleteKeyFrame", root, panel.DeleteKeyFrame);
            panel.LeftThumbStick = Stick("LeftStick", root, panel);
            panel.RightThumbStick = Stick("RightStick", root, panel);
            Transform keys = Build.Ui<RectTransform>("Keys", root);
            foreach (GameplayControllerMapping input in editor.CharacterViewer.SimulatedInputMapping.Mapping.GameplayInputs)
            {
                CustomToggleButton key = null;
                key = CharacterViewerScene.Toggle(input.ControllerKey.ToString(), keys, () => panel.ToggleInput(key));
                panel.InputKeyMap.Add(new CharacterViewerInputSettingPanel.KeyMap { ToggleInput = key, SimulatedInput = input.ControllerKey });
            }
        }

        /// <summary>A stick: its socket, the stick that a drag moves and the reference of its full range (50 units).</summary>
        private static CustomThumbStickInput Stick(string name, Transform parent, CharacterViewerInputSettingPanel panel)
        {
            CustomThumbStickInput stick = Build.Ui<CustomThumbStickInput>(name, parent);
            stick.SocketTransform = Rect("Socket", stick.transform, 0, 0);
            stick.StickTransform = Rect("Stick", stick.SocketTransform, 0, 0, 20, 20);
            stick.DistanceReferenceTransform = Rect("Range", stick.SocketTransform, 50, 0, 1, 1);
            stick.OnChangedValue.AddListener(() => panel.GetInputDirection(stick));
            return stick;
        }

        /// <summary>An extra settings panel (a prefab that the viewer instantiates): its settings' elements (an option
        /// dropdown, start frame and amount spinners, the setting's name), the add and remove buttons.</summary>
        private static GameObject ExtraSettings(CharacterViewerPanelType type)
        {
            CharacterViewerExtraSettings settings = Build.Ui<CharacterViewerExtraSettings>(type == CharacterViewerPanelType.CPUSettings ? "CPUExtras" : "GeneralExtras", null);
            Transform root = settings.transform;
            settings.PanelType = type;
            settings.Content = Build.Ui<RectTransform>("Content", root);
            settings.SettingsContainer = Build.Object("Settings", root);
            settings.AddButton = Build.Button("Add", root, "Add");
            settings.RemoveButton = Build.Button("Remove", root, "Remove");
            for (int i = 0; i < ElementCount; i++)
            {
                CharacterViewerExtraSettingsElement element = Build.Ui<CharacterViewerExtraSettingsElement>("Setting" + i, settings.SettingsContainer.transform);
                element.ExtraSettings = settings;
                element.Container = (RectTransform)element.transform;
                element.OptionDropdownInput = Build.Ui<TMP_Dropdown>("Option", element.transform);
                element.StartFrameInputField = Spinner("StartFrame", element.transform);
                element.AmountInputField = Spinner("Amount", element.transform);
                element.SettingNameLabel = Build.Text("Setting" + i + "Name", element.transform);
                element.AmountSpecificationLabel = Build.Text("AmountSpecification", element.transform);
                element.HeaderContracted = Build.Object("HeaderContracted", element.transform);
                element.HeaderExpanded = Build.Object("HeaderExpanded", element.transform, false);
            }
            settings.With<ExtraSettingsWiring>().Settings = settings;
            return settings.gameObject;
        }
    }

    /// <summary>The handlers that Unity's inspector wires in an extra settings prefab (Instantiate copies no run-time
    /// listener): an instance adds them when it awakes.</summary>
    public class ExtraSettingsWiring : MonoBehaviour
    {
        public CharacterViewerExtraSettings Settings;

        private void Awake()
        {
            Settings.AddButton.onClick.AddListener(Settings.AddSettingCall);
            Settings.RemoveButton.onClick.AddListener(Settings.RemoveSettingCall);
            foreach (CharacterViewerExtraSettingsElement element in Settings.SettingsContainer.GetComponentsInChildren<CharacterViewerExtraSettingsElement>(true))
            {
                element.OptionDropdownInput.onValueChanged.AddListener(_ => element.OptionChanged());
                Wire(element.StartFrameInputField, element.StartFrameChanged);
                Wire(element.AmountInputField, element.AmountChanged);
            }
        }

        /// <summary>A spinner's buttons step it; a change of its value reaches `changed`.</summary>
        public static void Wire(InputFieldSpinner spinner, UnityAction changed)
        {
            spinner.IncreaseButton.onClick.AddListener(spinner.Increase);
            spinner.DecreasetButton.onClick.AddListener(spinner.Decrease);
            spinner.InputField.onValueChanged.AddListener(_ => changed());
        }
    }
}
