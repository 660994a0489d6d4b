/*
 * Wraps every PC input source as a StellarInputDevice and registers it with the shared
 * inputSystem. Init runs once, started from StellarPCSystem.InitializePlatform. It first wraps the
 * gamepads already present and hooks hot-plug events. It then adds either one normal keyboard or a
 * set of debug keyboards. GameCube adapter slots are added inactive and switched later through
 * pending indices. Update applies those pending changes, and it does nothing until both this
 * component and its StellarPCSystem report they are initialized.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Quantum;
using System;
using System.Linq;

public class StellarPCInputSystem : StellarMonoBehaviour
{
    StellarPCSystem pcSystem;

    /// <summary>
    /// Set by CreatePCGamepads before any keyboard is created, so Init can decide whether the
    /// keyboard starts active.
    /// </summary>
    private bool controllerConnectedAtStart;

    private int previousLastInputDeviceWithInput = 0;

    private bool initialized;

    /// <summary>
    /// -1 means nothing is pending. Only one index of each kind is held, so a second request in the
    /// same frame overwrites the first.
    /// </summary>
    int pendingInputDeviceToActivate = -1;
    int pendingInputDeviceToDeactivate = -1;

    public void Init(StellarPCSystem pcSystem)
    {
        this.pcSystem = pcSystem;

        // Must run before the keyboard branch below, because it fills controllerConnectedAtStart.
        CreatePCGamepads();

        pcSystem.IsSteamDeck();

        bool controlAllPlayersWithKeyboard = false;
        StellarTestRunner testRunner = FindAnyObjectByType<StellarTestRunner>();
        if(testRunner != null)
        {
            controlAllPlayersWithKeyboard = testRunner.ControlAllPlayersWithKeyboard;
        }

        //If there is a test with this config, or it was explicitly enabled in the data
        if (controlAllPlayersWithKeyboard || stellarData.EnableKeyboardDebugMapping)
        {
            // One keyboard is created per debug mapping file, and only the first starts active.
            // With an empty list no keyboard is created at all.
            for (int i = 0; i < stellarData.DebugKeyboardMappingFiles.Count; i++)
            {
                CreateDebugKeyboard(i == 0, i);
            }
        }
        else
        {
            /*
             * Original keyboard
             * We only start enabled if there is not controller connected
             */
            bool startKeyboardState = !controllerConnectedAtStart;
            CreateKeyboard(startKeyboardState);

        }

        // Set last so Update skips frames until every device has been registered.
        initialized = true;
    }

    /// <summary>
    /// Each call subscribes another onDeviceChange handler, so it must run only once. Otherwise
    /// every hot-plugged gamepad would be wrapped once per call.
    /// </summary>
    public void CreatePCGamepads()
    {
        for (int i = 0; i < InputSystem.devices.Count; i++)
        {
            InputDevice device = InputSystem.devices[i];
            if (device is Gamepad)
            {
                controllerConnectedAtStart = true;
                // Pads present at startup start active. Pads added later start inactive.
                CreatePCGamepad((Gamepad)device, startActive: true);
            }
        }

        InputSystem.onDeviceChange += (device, change) =>
        {
            switch (change)
            {
                case InputDeviceChange.Added:
                    {
                        Debug.Log("Device added: " + device);

                        if (device is Gamepad)
                        {
                            CreatePCGamepad((Gamepad)device, startActive: false);
                        }
                    }
                    break;

                case InputDeviceChange.Removed:
                    {

                        Debug.Log("Device removed: " + device);

                        if (device is Gamepad)
                        {
                            // Finds the wrapper by matching the Unity Gamepad reference, and
                            // returns null if none matches.
                            StellarPCGamePad pcGamePad = GetPCGamePad((Gamepad)device);

                            inputSystem.RemoveInputDevice(pcGamePad);
                        }

                    }
                    break;

                default:
                    break;
            }
        };
    }

    public void CreatePCGamepad(Gamepad gamepad, bool startActive)
    {
        StellarPCGamePad stellarPCGamePad = new StellarPCGamePad();
        stellarPCGamePad.GamePad = gamepad;

        //We can only have 4 players at most. Use the first free device index
        int targetIndex = stellarPCGamePad.DeviceIndex;

        // The layout name is lowercased so the substring checks ignore case. Without either match,
        // DeviceType keeps the value set by the StellarPCGamePad constructor.
        string layout = stellarPCGamePad.GamePad.layout.ToLower();

        if (layout.Contains("xbox"))
        {
            stellarPCGamePad.DeviceType = InputDeviceType.XboxController;
        }
        // Checked after the Xbox test, so a layout matching both ends up as PS5Controller.
        if (layout.Contains("dualshock") || layout.Contains("dualsense"))
        {
            stellarPCGamePad.DeviceType = InputDeviceType.PS5Controller;
        }

        for (int i = 0; i < 4; i++)
        {
            if (!inputSystem.InputDevices.Any(d => d.DeviceIndex == targetIndex))
            {
                break;
            }
            else
            {
                targetIndex++;
            }
        }
        stellarPCGamePad.DeviceIndex = targetIndex;

        inputSystem.AddInputDevice(stellarPCGamePad, activate: startActive);
    }

    public void CreateKeyboard(bool startActive)
    {
        StellarPCKeyboard stellarPCKeyboard = new StellarPCKeyboard();
        stellarPCKeyboard.CurrentInputMapping = stellarData.KeyboardMappingFile.Mapping;
        inputSystem.AddInputDevice(stellarPCKeyboard, activate: startActive);
    }

    public void CreateDebugKeyboard(bool startActive, int keyboardSet)
    {
        StellarPCKeyboard stellarPCKeyboard = new StellarPCKeyboard();
        stellarPCKeyboard.CurrentInputMapping = stellarData.DebugKeyboardMappingFiles[keyboardSet].Mapping;
        inputSystem.AddInputDevice(stellarPCKeyboard, activate: startActive);
    }

    /// <summary>
    /// Registers all four adapter slots up front, each inactive. Each slot's registered index is
    /// stored in the static GameCubeAdapterState so the adapter code can later call
    /// ActivateGamecubeController or DeactivateGamecubeController with it.
    /// </summary>
    public void CreateGamecubeControllers()
    {
        GamecubeAdapterDriver.EnsureGamecubeAdapterDriver();

        //The gamecube adapter can manage up to 4 controllers
        for (int i = 0; i < 4; ++i)
        {
            GameCubeController gamecube = new GameCubeController();
            gamecube.StateIndex = i;
            var inputDeviceIndex = inputSystem.AddInputDevice(gamecube, false);

            var gamecubeState = GameCubeAdapterState.states[i];
            gamecubeState.inputDeviceIndex = inputDeviceIndex;

            //The controller will be activated and deactivated when the gamecube adapter is plugged / unplugged
            gamecubeState.activateOnPlug = (i == 0);
        }
    }

    private StellarPCGamePad GetPCGamePad(Gamepad gamepad)
    {
        foreach (StellarInputDevice device in inputSystem.InputDevices)
        {
            if (device is StellarPCGamePad)
            {
                StellarPCGamePad pcGamePad = device as StellarPCGamePad;

                if (pcGamePad.GamePad == gamepad)
                {
                    return pcGamePad;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The activation waits for Update, but player 0 is relinked to the device right away. If no
    /// player data exists yet, no player is relinked.
    /// </summary>
    public void ActivateGamecubeController(int inputDeviceIndex)
    {
        //The first player will always use the gamecube controllers, so we also need to ensure the player is properly linked to the gamecube
        pendingInputDeviceToActivate = inputDeviceIndex;
        if (inputSystem.PlayersInputData.Count > 0)
        {
            inputSystem.PlayersInputData[0].InputDeviceIndex = inputDeviceIndex;
        }
    }

    public void DeactivateGamecubeController(int inputDeviceIndex)
    {
        pendingInputDeviceToDeactivate = inputDeviceIndex;
    }

    private void Update()
    {
        if(initialized == false || pcSystem.Initialized == false)
        {
            return;
        }

        // Button icons are refreshed only when the device that last produced input changes, not
        // every frame.
        if (previousLastInputDeviceWithInput != inputSystem.LastInputDeviceWithInput)
        {
            previousLastInputDeviceWithInput = inputSystem.LastInputDeviceWithInput;
            uiSystem.IconsManager.RefreshButtonIcons();
        }

        //We don't want to directly deactivate and reactivate the devices as changing states will immediately invalidate all the inputs, and we cannot cancel the current coroutine that is iterating on the elements
        if (pendingInputDeviceToActivate != -1)
        {
            // Activation re-adds an already registered device with activate set to true.
            // Deactivation below goes through RemoveInputDevice by index.
            StellarInputDevice device = inputSystem.GetInputDevice(pendingInputDeviceToActivate);
            inputSystem.AddInputDevice(device, true);
            pendingInputDeviceToActivate = -1;
        }

        if (pendingInputDeviceToDeactivate != -1)
        {
            inputSystem.RemoveInputDevice(pendingInputDeviceToDeactivate);
            pendingInputDeviceToDeactivate = -1;
        }
    }
}
