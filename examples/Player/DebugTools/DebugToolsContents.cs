// The team's debug tools, which dev builds (DEV or SRDEV defined) keep and release builds destroy when they awake:
// the GameManager prefab's CheatsManager gets its menu (F2 opens it while a simulation runs; F3 toggles the CPUs):
// the blast zone, game UI, freeze, fly mode and player stats toggles, the target, item, camera mode and zoom
// selectors, the boost and item buttons and the mute toggles, each wired to its handler as the inspector wires it
// (CheatsMenuWiring), and the player stats panel; the prefab also gets the debug menu (Insert shows its stats panel). Each stage scene
// gets the hierarchy debugger (E shows the stage's root objects, Q hides it; Tab enables or disables the highlighted
// one, Enter lists its children), whose options the stage's log prints (as "[debug] name: text"). The local character
// select of a dev build (Debug, which defines SRDEV) gets the eight-players switch (LocalPlay8Characters), and the
// GameManager's debug menu the playground game mode's override (F4 steps it: the game mode that online playground
// matches take, printed as "[debug] PlaygroundGameModeText: Playground: <mode>"). The option "--test-runner keyboard"
// puts the team's test runner in the Init scene, set to control all players with the keyboard: the PC input makes a
// keyboard of each of StellarData's debug keyboard mappings (the first the usual keys, the second I/J/K/L, U to
// confirm, Y to start), and a key of an idle one joins its player.
using Player.Profile;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player.DebugTools
{
    public static class DebugToolsContents
    {
        /// <summary>Objects the hierarchy debugger lists at most.</summary>
        private const int OptionCount = 8;

        private static bool testRunner;

        public static bool Option(string name, string value)
        {
            testRunner |= name == "--test-runner" && value == "keyboard";
            return name == "--test-runner";
        }

        public static void Register()
        {
            Scenes.Extend("Init", root =>
            {
                if (testRunner)
                {
                    Build.Add<StellarTestRunner>("StellarTestRunner").ControlAllPlayersWithKeyboard = true;
                }
            });
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                CheatsMenu(root.GetComponentInChildren<CheatsManager>(true));
                DebugMenu debugMenu = Build.Add<DebugMenu>("DebugMenu", root.transform);
                debugMenu.StatsPanel = Build.Ui<DebugMenuStatsPanel>("StatsPanel", debugMenu.transform, false);
                debugMenu.With<CheatsMenuWiring>().Stats = PlayerStats(debugMenu.StatsPanel.transform);
                PlaygroundGameModeDebugUpdater playground = Build.Add<PlaygroundGameModeDebugUpdater>("PlaygroundGameModeDebugUpdater", debugMenu.transform);
                playground.PlaygroundGameModeText = Build.Text("PlaygroundGameModeText", playground.transform);
                TextLog log = playground.gameObject.AddComponent<TextLog>();
                log.Prefix = "[debug] ";
                log.Watched.Add(playground.PlaygroundGameModeText);
            });
            foreach (StageData stage in Scenes.Data<StagesData>("StagesData").Stages)
            {
                string scene = stage.StageID.Value + "Stage";
                Scenes.Extend(scene, root => HierarchyDebugger(scene));
            }
        }

        /// <summary>The eight-players switch of the local character select (the screen's child, so it runs while the
        /// screen shows): R3 (P on the keyboard) forces eight runners at the start (the player and seven CPUs); the
        /// screen's log prints its label (as "[debug] StatusLabel: 8 Players Enforced: True").</summary>
        public static void LocalPlay8Characters(CharacterSelect screen)
        {
#if DEBUG
            LocalPlay8CharactersDebug debug = Build.Add<LocalPlay8CharactersDebug>("LocalPlay8CharactersDebug", screen.transform);
            debug.CharacterSelectScreen = screen;
            debug.StatusLabel = Build.Text("StatusLabel", debug.transform);
            debug.StatusLabel.gameObject.SetActive(false);
            TextLog log = debug.gameObject.AddComponent<TextLog>();
            log.Prefix = "[debug] ";
            log.Watched.Add(debug.StatusLabel);
#endif
        }

        private static Toggle Toggle(string name, Transform parent)
        {
            return Build.Ui<Toggle>(name, parent);
        }

        private static TMP_Dropdown Dropdown(string name, Transform parent, params string[] options)
        {
            TMP_Dropdown dropdown = Build.Ui<TMP_Dropdown>(name, parent);
            dropdown.AddOptions(new System.Collections.Generic.List<string>(options));
            return dropdown;
        }

        private static void CheatsMenu(CheatsManager cheats)
        {
            cheats.Menu = Build.Ui<RectTransform>("Menu", cheats.transform, false).gameObject;
            Transform menu = cheats.Menu.transform;
            cheats.BlastzoneActiveStateToggle = Toggle("Blastzone", menu);
            cheats.GameUIActiveStateToggle = Toggle("GameUI", menu);
            cheats.KeepGameFreezeToggle = Toggle("KeepGameFreeze", menu);
            cheats.FlyModeToggle = Toggle("FlyMode", menu);
            cheats.ShowPlayerStatsToggle = Toggle("ShowPlayerStats", menu);
            cheats.TargetCharacterDropdown = Dropdown("TargetCharacter", menu, "Player 2", "Player 3", "Player 4");
            cheats.ItemToEquipDropdown = Dropdown("ItemToEquip", menu, "None");
            Build.Button("EquipItem", menu);
            Build.Button("ClearBoost", menu);
            Build.Button("FillBoost", menu);
            Build.Button("ToggleNPCs", menu);
            cheats.CameraModeDropdown = Dropdown("CameraMode", menu, "Stage", "Still");
            cheats.StillCameraSettingsContainer = Build.Object("StillCameraSettings", menu, false);
            cheats.CameraZoomDropdown = Dropdown("CameraZoom", cheats.StillCameraSettingsContainer.transform, System.Enum.GetNames(typeof(ZoomPresets)));
            cheats.CameraManualZoomField = Build.Ui<TMP_InputField>("CameraManualZoom", cheats.StillCameraSettingsContainer.transform);
            cheats.FreezeCameraToggle = Toggle("FreezeCamera", cheats.StillCameraSettingsContainer.transform);
            cheats.MuteAllSFXToggle = Toggle("MuteAllSFX", menu);
            cheats.MuteMusicToggle = Toggle("MuteMusic", menu);
            cheats.MuteAmbientSFXToggle = Toggle("MuteAmbientSFX", menu);
            cheats.MuteGeneralSFXToggle = Toggle("MuteGeneralSFX", menu);
            CheatsMenuWiring wiring = cheats.With<CheatsMenuWiring>();
            wiring.Cheats = cheats;
            wiring.Stats = PlayerStats(menu);
            cheats.PlayerStatsMenu = wiring.Stats.gameObject;
            cheats.PlayerStatsMenu.SetActive(false);
        }

        /// <summary>The first runner's stats: grounded, and its velocities (in SpeedRunners units when toggled).</summary>
        private static PlayerDebugStats PlayerStats(Transform parent)
        {
            PlayerDebugStats stats = Build.Ui<PlayerDebugStats>("PlayerStats", parent);
            Transform root = stats.transform;
            stats.EnableSpeedRunnersUnitsToggle = Toggle("SpeedRunnersUnits", root);
            stats.groundedLabel = Build.Text("Grounded", root);
            stats.localVelocityLabel = Build.Text("LocalVelocity", root);
            stats.localVelocityMagnitudeLabel = Build.Text("LocalVelocityMagnitude", root);
            stats.globalVelocityLabel = Build.Text("GlobalVelocity", root);
            stats.globalVelocityMagnitudeLabel = Build.Text("GlobalVelocityMagnitude", root);
            return stats;
        }

        /// <summary>The hierarchy debugger of a scene (a root object of it): inactive until E shows it, with options for
        /// the scene's root objects; the scene's log prints the options' names and states.</summary>
        private static void HierarchyDebugger(string scene)
        {
            HierarchyDebuggerEnabler enabler = Build.Add<HierarchyDebuggerEnabler>("HierarchyDebuggerEnabler");
            HierarchyDebugger debugger = Build.Ui<HierarchyDebugger>("HierarchyDebugger", enabler.transform);
            debugger.SceneName = scene;
            Build.Ui<RectTransform>("Panel", debugger.transform);
            debugger.UINavigator = Build.Navigator("Objects", debugger.transform);
            TextLog log = enabler.gameObject.AddComponent<TextLog>();
            log.Prefix = "[debug] ";
            for (int i = 0; i < OptionCount; i++)
            {
                HierarchyDebuggerOption option = Build.Element<HierarchyDebuggerOption>("Object" + i, debugger.UINavigator, null);
                option.SelectionEvent.AddListener(option.SelectElement);
                option.DisableNavigationOnSelection = false;
                option.ElementNameText = Build.Text("Object" + i + "Name", option.transform);
                option.StateText = Build.Text("Object" + i + "State", option.transform);
                log.Watched.Add(option.ElementNameText);
                log.Watched.Add(option.StateText);
            }
            enabler.HierarchyDebugger = debugger;
        }
    }
}

namespace Player.DebugTools
{
    /// <summary>The handlers that Unity's inspector wires to the cheats menu's controls and the stats panel's toggle,
    /// kept with the prefab (Instantiate copies no run-time listener): an instance adds them when it awakes. It prints
    /// what the player sees change (nothing is drawn here): the menu shown or hidden and each toggle turned on or off,
    /// as "[cheats] name: state".</summary>
    public class CheatsMenuWiring : MonoBehaviour
    {
        public CheatsManager Cheats;
        public PlayerDebugStats Stats;
        private bool menuShown;

        private void Awake()
        {
            Wire(Stats.EnableSpeedRunnersUnitsToggle, Stats.OnEnableSpeedRunnersUnitsChanged);
            if (Cheats == null)
            {
                return;
            }
            Wire(Cheats.BlastzoneActiveStateToggle, Cheats.UpdateBlastzoneActiveState);
            Wire(Cheats.GameUIActiveStateToggle, Cheats.UpdateGameUIActiveState);
            Wire(Cheats.KeepGameFreezeToggle, () => { });
            Wire(Cheats.FlyModeToggle, Cheats.UpdateFlyModeState);
            Wire(Cheats.ShowPlayerStatsToggle, Cheats.UpdateShowPlayerStatsVisibility);
            Wire(Cheats.FreezeCameraToggle, Cheats.OnFreezeCameraUpdate);
            Wire(Cheats.MuteAllSFXToggle, Cheats.OnMuteAllSFXToggle);
            Wire(Cheats.MuteMusicToggle, Cheats.OnMuteMusicToggle);
            Wire(Cheats.MuteAmbientSFXToggle, Cheats.OnMuteAmbientSFXToggle);
            Wire(Cheats.MuteGeneralSFXToggle, Cheats.OnMuteGeneralSFXToggle);
            Cheats.TargetCharacterDropdown.onValueChanged.AddListener(_ => Cheats.OnTargetCharacterChanged());
            Cheats.ItemToEquipDropdown.onValueChanged.AddListener(_ => Cheats.OnItemToEquipChanged());
            Cheats.CameraModeDropdown.onValueChanged.AddListener(_ => Cheats.OnCameraModeChanged());
            Cheats.CameraZoomDropdown.onValueChanged.AddListener(_ => Cheats.OnCameraZoomPresetChanged());
            Cheats.CameraManualZoomField.onValueChanged.AddListener(_ => Cheats.OnCameraManualZoomChanged());
            Transform menu = Cheats.Menu.transform;
            menu.Find("EquipItem").GetComponent<Button>().onClick.AddListener(Cheats.EquipItem);
            menu.Find("ClearBoost").GetComponent<Button>().onClick.AddListener(Cheats.ClearBoost);
            menu.Find("FillBoost").GetComponent<Button>().onClick.AddListener(Cheats.FillBoost);
            menu.Find("ToggleNPCs").GetComponent<Button>().onClick.AddListener(Cheats.ToggleNPCs);
        }

        private static void Wire(Toggle toggle, UnityAction changed)
        {
            toggle.onValueChanged.AddListener(on =>
            {
                Debug.Log("[cheats] " + toggle.name + ": " + (on ? "on" : "off"));
                changed();
            });
        }

        private void LateUpdate()
        {
            if (Cheats != null && Cheats.Menu.activeSelf != menuShown)
            {
                menuShown = Cheats.Menu.activeSelf;
                Debug.Log("[cheats] menu: " + (menuShown ? "shown" : "hidden"));
            }
        }
    }
}
