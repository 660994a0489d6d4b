/*
 * Tracks the keyboard and controller devices, binds each one to a player through PlayerInputData
 * records that also carry a profile index, and supplies Quantum with per-player input. Initialize
 * must run first: it creates the first local player and subscribes PollGameplayInputs to Quantum's
 * poll callback. Update polls active devices every frame and, while at most one player record
 * exists, activates an idle device that shows input. A removed device parks its player record in
 * playersRemoved, and a later AddInputDevice can hand that record to a new device. SetInputMode
 * keeps a stack of modes with a context and a layer, and the UI queries and the gameplay poll
 * check that context and layer before reading a device.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Quantum;
using UnityEngine.InputSystem;
using Photon.Deterministic;

/// <summary>
/// Unity component: Update and OnDestroy are Unity messages, so devices are only polled while this
/// sits on an active, enabled GameObject.
/// </summary>
public class StellarInputSystem : StellarMonoBehaviour
{
    public delegate void OnInputDeviceActivated( int inputDeviceIndex );
    public delegate void OnInputDeviceDisconnected( int inputDeviceIndex );
    public delegate void OnInputDeviceReconnected( int inputDeviceIndex );
    /// <summary>
    /// Static hooks raised with a device index: Activated when a device already in the list is
    /// added again, Disconnected from RemoveInputDevice, and Reconnected when a device takes back a
    /// removed player's record.
    /// </summary>
    public static OnInputDeviceActivated InputDeviceActivated;
    public static OnInputDeviceDisconnected InputDeviceDisconnected;
    public static OnInputDeviceReconnected InputDeviceReconnected;

    /// <summary>
    /// Every known device, active or not. DeviceIndex comes from GenerateDeviceIndex, or it is the
    /// stored index reused on reconnect.
    /// </summary>
    public List<StellarInputDevice> InputDevices = new List<StellarInputDevice>();
    /// <summary>
    /// One record per player, linking PlayerIndex to InputDeviceIndex and ProfileIndex; an
    /// InputDeviceIndex of -1 is skipped when polling gameplay. Position matters: AddInputDevice
    /// fills records by position, and entry 0 is treated as the main player.
    /// </summary>
    public List<PlayerInputData> PlayersInputData { get; set; } = new List<PlayerInputData>();
    public List<InputProfile> Profiles { get; set; } = new List<InputProfile>();
    /// <summary>
    /// Records taken from disconnected devices, reused last-in-first-out by AddInputDevice.
    /// </summary>
    private List<PlayerInputData> playersRemoved = new List<PlayerInputData>();
    /// <summary>
    /// Used as a stack: when the current mode is disabled, the last entry becomes current again.
    /// </summary>
    private List<InputMode> registeredInputModes = new List<InputMode>();

    public InputContext CurrentContext { get; set; }
    public string CurrentLayer { get; set; }
    public string CurrentInputModeID { get; private set; }
    /// <summary>
    /// Set by successful UI queries and by activation; PollGameplayInputs uses it to choose which
    /// device gates the switch into gameplay.
    /// </summary>
    public int LastInputDeviceWithInput { get; set; }
    public int LastActiveInputDevice { get; set; }
    public bool InputBlocked { get; private set; }

    /// <summary>
    /// Count of activated devices, and also the position of the next player record that a newly
    /// activated device is bound to.
    /// </summary>
    private int devicesActivated;
    /// <summary>
    /// Held so that a later SetInputMode can cancel a delayed switch that is still pending.
    /// </summary>
    private Coroutine currentSetInputModeRoutine;
    /// <summary>
    /// While true, PollGameplayInputs withholds input until CanTransitionToQuantumInput sees the
    /// flags change, so a flag still held from the previous mode does not reach the simulation.
    /// </summary>
    private bool transitioningToGameplayInputs;
    private InputFlag previousInputFlag;

    /// <summary>
    /// Adding a player and subscribing to Quantum here makes poll callbacks possible as soon as
    /// Quantum starts; each poll names the player it wants input for.
    /// </summary>
    public void Initialize()
    {
        // The first time for NetworkSplitscreen initialization it will need at least one player (unity client spawner system)
        StellarPlayer firstPlayer = new StellarPlayer();
        firstPlayer.AddCharacter(CharacterID.CharacterBase);
        dataSystem.LocalPlayers.Add(firstPlayer);

        QuantumCallback.Subscribe(this, (CallbackPollInput poll) => PollGameplayInputs(poll));

        // Removed again in OnDestroy.
        StellarEvents.LoadingScene += OnLoadingScene;
    }

    private void Update()
    {
        // While blocked, devices are not polled and no new device can be activated.
        if(InputBlocked)
        {
            return;
        }

        List<StellarInputDevice> activeDevices = GetActiveInputDevices();
        foreach (StellarInputDevice inputDevice in activeDevices)
        {
            inputDevice.PollInputs();
        }

        // For joining players
        if (PlayersInputData.Count <= 1)
        {
            // Only runs with zero or one player record. With exactly one record, an already-known
            // device that shows input takes over player 0 (see AddInputDevice), so the player can
            // switch devices simply by using the new one.
            CheckNewDeviceToActivate();
        }
    }

    public void OnLoadingScene()
    {
        // Clears the mode stack and layer but keeps CurrentContext and CurrentInputModeID.
        CleanInputModes();
    }

    public void BlockInput()
    {
        InputBlocked = true;
        // Clears buffered inputs so nothing pressed before the block is read afterwards. Any
        // SetInputMode call lifts the block as well.
        CleanAllInputDevices();
    }

    public void UnblockInput()
    {
        InputBlocked = false;
    }

    // Players
    public void AddPlayerInputData(int playerIndex, int inputDeviceIndex, int profileIndex = -1)
    {
        // If a record already uses this device, that record is given the new player and profile
        // and no second record is added, so this method never binds one device to two records.
        PlayerInputData newPlayerInputData;

        foreach (PlayerInputData playerToKeep in PlayersInputData)
        {
            if (playerToKeep.InputDeviceIndex == inputDeviceIndex)
            {
                playerToKeep.PlayerIndex = playerIndex;
                playerToKeep.ProfileIndex = profileIndex;
                return;
            }
        }

        newPlayerInputData = new PlayerInputData();
        newPlayerInputData.PlayerIndex = playerIndex;
        newPlayerInputData.InputDeviceIndex = inputDeviceIndex;
        newPlayerInputData.ProfileIndex = profileIndex;
        // New records go at the end, so list order follows join order until
        // OrderPlayersInputDataByIndex sorts it.
        PlayersInputData.Add(newPlayerInputData);
        CustomLog.Print("Added PlayerInputData. Player Index: " + playerIndex + " Input Device Index: " + inputDeviceIndex, "input");
    }

    /// <summary>
    /// Removes the first record with this player index and logs even when none matched. Unlike
    /// RemoveInputDevice, the record is not parked in playersRemoved, so it cannot be reconnected.
    /// </summary>
    public void RemovePlayerInputData(int playerIndex)
    {
        for(int i = 0; i < PlayersInputData.Count; i++)
        {
            if (PlayersInputData[i].PlayerIndex == playerIndex)
            {
                PlayersInputData.Remove(PlayersInputData[i]);
                break;
            }
        }

        CustomLog.Print("Removed PlayerInputData from player index: " + playerIndex, "input");
    }

    public void CleanPlayersInputData()
    {
        // Devices and devicesActivated are left as they are.
        PlayersInputData.Clear();

        CustomLog.Print("Clear all PlayersInputData", "input");
    }

    public void OrderPlayersInputDataByIndex()
    {
        // Sorts ascending by player index; this changes which record is entry 0 and which slot the
        // next activated device fills.
        PlayersInputData.Sort((a, b) => a.PlayerIndex.CompareTo(b.PlayerIndex));
    }

    public void SetPlayerIndex(int playerPosition, int playerIndex)
    {
        // Addresses a record by list position, not by player index; a position at or past Count is
        // ignored.
        if (PlayersInputData.Count > playerPosition)
        {
            PlayersInputData[playerPosition].PlayerIndex = playerIndex;
        }
    }

    // Inputs
    public void SetInputMode(string inputModeID, InputContext context, string layerID = "", float delay = 0)
    {
        CustomLog.Print("Set Input Mode: " + inputModeID, "input");
        
        // The ID changes at once even for a delayed call, so DisableInputMode already sees the new
        // ID during the delay, while context and layer change only when the delay ends.
        CurrentInputModeID = inputModeID;

        if (currentSetInputModeRoutine != null)
        {
            // Cancels a pending delayed switch, so the latest call wins.
            StopCoroutine(currentSetInputModeRoutine);
        }

        if(delay > 0)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the delay still passes while the
            // game is paused.
            currentSetInputModeRoutine = StartCoroutine(SetInputModeDelay(inputModeID, context, layerID, delay));
            return;
        }

        CurrentContext = context;
        CurrentLayer = layerID;

        InputMode newInputMode = new InputMode();
        newInputMode.inputModeID = inputModeID;
        newInputMode.Context = context;
        newInputMode.Layer = layerID;

        // Removing before adding moves an equal, already-registered mode to the end, making it the
        // top of the stack; what counts as equal is decided by InputMode's own equality.
        if (registeredInputModes.Contains(newInputMode))
        {
            registeredInputModes.Remove(newInputMode);
        }

        registeredInputModes.Add(newInputMode);

        if(context == InputContext.Gameplay)
        {
            // Only the pure Gameplay context arms the transition gate; UIAndGameplay does not.
            transitioningToGameplayInputs = true;
        }

        // Setting any mode also lifts a BlockInput.
        InputBlocked = false;
    }

    private IEnumerator SetInputModeDelay(string inputModeID, InputContext context, string layerID, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);

        // Called with no delay, so the switch is applied immediately when the wait ends.
        SetInputMode(inputModeID, context, layerID);
    }

    public void DisableInputMode(string inputModeID)
    {
        CustomLog.Print("Disabled InputMode " + inputModeID, "input");

        InputMode newInputMode = new InputMode();

        // No break, so if the ID appears more than once, the last match is the one removed.
        foreach (InputMode iMode in registeredInputModes)
        {
            if (iMode.inputModeID == inputModeID)
            {
                newInputMode = iMode;
            }
        }

        if (newInputMode.inputModeID != "")
        {
            registeredInputModes.Remove(newInputMode);
        }

        // Example: stack [A, B] with B current; disabling B removes it, then SetInputMode moves A
        // to the end and makes it current. Disabling a mode that is not current only removes it.
        if (CurrentInputModeID == inputModeID)
        {
            if (registeredInputModes.Count > 0)
            {
                InputMode newInput = registeredInputModes[registeredInputModes.Count - 1];
                SetInputMode(newInput.inputModeID, newInput.Context, newInput.Layer);
            }
            else
            {
                // The fallback is Gameplay context, so it also arms the transition gate.
                SetInputMode("default", InputContext.Gameplay, "");
            }
        }
    }

    public void CleanInputModes()
    {
        registeredInputModes.Clear();
        CurrentLayer = "";
    }

    public int AddInputDevice(StellarInputDevice inputDevice, bool activate = false)
    {
        // Records the incoming index before the reconnect path may renumber the device.
        LastActiveInputDevice = inputDevice.DeviceIndex;

        // Reconnect path: a player was removed earlier and no record uses this device's index, so
        // the most recently removed record is reused.
        if (playersRemoved.Count > 0 && !HasDeviceActiveUser(inputDevice.DeviceIndex))
        {
            PlayerInputData playerInputData = playersRemoved[playersRemoved.Count - 1];

            if (onlineSystem.OnlineActive && onlineSystem.OnlinePlayerRef != Quantum.PlayerRef.None)
            {
                // Online, the record's player index is replaced by the local online PlayerRef cast
                // to int.
                playerInputData.PlayerIndex = (int)onlineSystem.OnlinePlayerRef;
            }

            AddPlayerInputData(playerInputData.PlayerIndex, playerInputData.InputDeviceIndex, playerInputData.ProfileIndex);

            // The device takes the removed record's device index, so the record and the device
            // match again. The device is forced active even when activate is false.
            inputDevice.DeviceIndex = playerInputData.InputDeviceIndex;
            inputDevice.Active = true;

            if (!InputDevices.Contains(inputDevice))
            {
                InputDevices.Add(inputDevice);
            }

            // Reapplies the player's profile, which also copies its settings to the matching local
            // player.
            AssignInputProfile(playerInputData.ProfileIndex, playerInputData.PlayerIndex);

            playersRemoved.Remove(playerInputData);

            if (activate)
            {
                devicesActivated++;
            }

            InputDeviceReconnected?.Invoke(inputDevice.DeviceIndex);

            CustomLog.Print("Reconnected input device: " + inputDevice.DeviceIndex, "input");

            return inputDevice.DeviceIndex;
        }
        
        // Normal path: the Active flag follows the activate argument.
        inputDevice.Active = activate;

        if (!InputDevices.Contains(inputDevice))
        {
            // Only brand-new devices get a generated index. CheckNewDeviceToActivate only passes
            // devices already in the list, so they take the reconnect path or the branch below,
            // never this one.
            inputDevice.DeviceIndex = GenerateDeviceIndex();
            InputDevices.Add(inputDevice);

            if(activate)
            {
                LastInputDeviceWithInput = inputDevice.DeviceIndex;

                // Binds by position. Example: two records and devicesActivated at 0: the first
                // activated device goes to record 0 and the second to record 1; a third leaves the
                // records alone but still raises the count to 3.
                if (devicesActivated < PlayersInputData.Count)
                {
                    PlayersInputData[devicesActivated].InputDeviceIndex = inputDevice.DeviceIndex;
                }
                
                devicesActivated++;
            }
            

            CustomLog.Print("AddInputDevice, index: " + inputDevice.DeviceIndex + " type: " + inputDevice.DeviceType + ", activate: " + activate, "input");
        }
        else
        {
            // Raised on every re-add, whether or not activate is set; devicesActivated is not
            // changed in this branch.
            InputDeviceActivated?.Invoke(inputDevice.DeviceIndex);

            // With exactly one player, the re-added device replaces player 0's device: the old
            // device is deactivated and cleared, and the record is pointed at the new index.
            if (PlayersInputData.Count == 1)
            {
                StellarInputDevice playerInputDevice = GetInputDevice(PlayersInputData[0].InputDeviceIndex);
                if (playerInputDevice != null)
                {
                    DeactivateInputDevice(playerInputDevice);
                }

                int oldIndex = PlayersInputData[0].InputDeviceIndex;
                PlayersInputData[0].InputDeviceIndex = inputDevice.DeviceIndex;

                CustomLog.Print("Re assigned first player input device. Old Index: " + oldIndex + ", New Index: " + inputDevice.DeviceIndex, "input");
            }
            else
            {
                CustomLog.Print("AddInputDevice, index: " + inputDevice.DeviceIndex + " type: " + inputDevice.DeviceType + ", activate: " + activate, "input");
            }
        }

        return inputDevice.DeviceIndex;
    }

    public void RemoveInputDevice(StellarInputDevice inputDevice)
    {
        // A null device is ignored.
        if (inputDevice == null)
        {
            return;
        }

        int deviceIndex = inputDevice.DeviceIndex;

        for(int i = 0; i < PlayersInputData.Count; i++)
        {
            if(PlayersInputData[i].InputDeviceIndex == deviceIndex)
            {
                // Only the first record bound to this device is parked for reconnection.
                playersRemoved.Add(PlayersInputData[i]);
                
                PlayersInputData.RemoveAt(i);

                break;
            }
        }

        if(inputDevice.Active)
        {
            // The count drops only for a device that was active, matching the activations that
            // raised it.
            devicesActivated--;
        }

        InputDevices.Remove(inputDevice);

        InputDeviceDisconnected?.Invoke(deviceIndex);

        CustomLog.Print("Removed Input device: " + deviceIndex, "input");
    }

    public bool ShouldReconnectController(StellarInputDevice inputDevice)
    {
        // Same test as AddInputDevice's reconnect path, so callers can know beforehand whether
        // that path will run.
        return playersRemoved.Count > 0 && !HasDeviceActiveUser(inputDevice.DeviceIndex);
    }

    public void RemoveInputDevice(int inputDeviceIndex)
    {
        // An unknown index is ignored.
        StellarInputDevice inputDevice = GetInputDevice(inputDeviceIndex);

        if (inputDevice != null)
        {
            RemoveInputDevice(inputDevice);
        }
    }

    /// <summary>
    /// Full reset of devices, parked records, the activation count and player records; no
    /// Disconnected events are raised and the mode stack is kept.
    /// </summary>
    public void RemoveAllDevices()
    {
        InputDevices.Clear();
        playersRemoved.Clear();
        devicesActivated = 0;

        CleanPlayersInputData();
    }

    public void DeactivateInputDevice(int inputDeviceIndex)
    {
        StellarInputDevice inputDevice = GetInputDevice(inputDeviceIndex);
        if(inputDevice == null)
        {
            return;
        }

        DeactivateInputDevice(inputDevice);
    }

    /// <summary>
    /// Requires a non-null device. The device stays in InputDevices, so CheckNewDeviceToActivate
    /// can activate it again when it shows input.
    /// </summary>
    public void DeactivateInputDevice(StellarInputDevice inputDevice)
    {
        inputDevice.Active = false;
        inputDevice.CleanInputs();

        CustomLog.Print("DeactivateInputDevice " + inputDevice.DeviceIndex, "input");
    }

    public void DeactivateAllInputDevices()
    {
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
           // Looks each device up again by its index rather than using the loop variable directly.
           DeactivateInputDevice(inputDevice.DeviceIndex);
        }
    }

    private int GenerateDeviceIndex()
    {
        // Despite its name, the list holds the indices already taken.
        List<int> availableNumbers = new List<int>();
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            availableNumbers.Add(inputDevice.DeviceIndex);
        }

        int number = availableNumbers.Count;
        // Counts up from the number of devices to the first free index. Example: taken {0,1,3}:
        // start at 3, which is taken, so 4. Example: taken {1,2}: start at 2, which is taken, so
        // 3; the free 0 below the count is not reused.
        for (; availableNumbers.Contains(number); number++) { }

        return number;
    }

    /// <summary>
    /// Linear search; returns the first device with the index, or null.
    /// </summary>
    public StellarInputDevice GetInputDevice(int deviceIndex)
    {
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            if (inputDevice.DeviceIndex == deviceIndex)
            {
                return inputDevice;
            }
        }

        return null;
    }

    public StellarInputDevice GetPlayerInputDevice(int playerIndex)
    {
        // A player without a record gives -1, which GenerateDeviceIndex never produces.
        int playerInputDeviceIndex = GetPlayerInputDeviceIndex(playerIndex);

        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            if (inputDevice.DeviceIndex == playerInputDeviceIndex)
            {
                return inputDevice;
            }
        }

        return null;
    }

    /// <summary>
    /// "Active user" means some player record points at the index; the device's own Active flag is
    /// not checked.
    /// </summary>
    public bool HasDeviceActiveUser(int inputDeviceIndex)
    {
        foreach (PlayerInputData inputData in PlayersInputData)
        {
            if (inputData.InputDeviceIndex == inputDeviceIndex)
            {
                return true;
            }
        }

        return false;
    }

    public InputDeviceType GetMainInputDeviceType()
    {
        // The main device is the one bound to record 0; with no records this logs an error and
        // returns Undefined.
        if (PlayersInputData.Count == 0)
        {
            Debug.LogError("No input devices added yet");
            return InputDeviceType.Undefined;
        }

        int inputDeviceIndex = PlayersInputData[0].InputDeviceIndex;
        StellarInputDevice inputDevice = GetInputDevice(inputDeviceIndex);
        if (inputDevice == null)
        {
            return InputDeviceType.Undefined;
        }

        return inputDevice.DeviceType;
    }

    public List<StellarInputDevice> GetActiveInputDevices()
    {
        // A new list is built on every call, including the per-frame call from Update.
        List<StellarInputDevice> activeInputDevices = new List<StellarInputDevice>();

        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            if (inputDevice.Active)
            {
                activeInputDevices.Add(inputDevice);
            }
        }

        return activeInputDevices;
    }

    /// <summary>
    /// First matching record wins; -1 when the player has none.
    /// </summary>
    public int GetPlayerInputDeviceIndex(int playerIndex)
    {
        foreach (PlayerInputData playerInputData in PlayersInputData)
        {
            if (playerInputData.PlayerIndex == playerIndex)
            {
                return playerInputData.InputDeviceIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// First matching record wins; -1 when the player has none.
    /// </summary>
    public int GetPlayerProfile(int playerIndex)
    {
        foreach (PlayerInputData playerInputData in PlayersInputData)
        {
            if (playerInputData.PlayerIndex == playerIndex)
            {
                return playerInputData.ProfileIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// First matching record wins; -1 when no player uses the device.
    /// </summary>
    public int GetPlayerIndex(int inputDeviceIndex)
    {
        foreach (PlayerInputData playerInputData in PlayersInputData)
        {
            if (playerInputData.InputDeviceIndex == inputDeviceIndex)
            {
                return playerInputData.PlayerIndex;
            }
        }

        return -1;
    }

    public bool CheckNewDeviceToActivate()
    {
        bool allDevicesInactive = true;
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            if (!inputDevice.Active && inputDevice.AnyInput())
            {
                // Activates at most one device per call. Clearing its inputs keeps the press that
                // woke it from also being read as a UI or gameplay press.
                AddInputDevice(inputDevice, true);
                inputDevice.CleanInputs();
                return true;
            }

            if (inputDevice.Active)
            {
                allDevicesInactive = false;
            }
        }

        // If no device is active yet, moving the mouse activates the keyboard
        if (allDevicesInactive && UnityEngine.Input.GetAxis("Mouse X") != 0)
        {
            // Mouse X comes from the legacy Input Manager; the first keyboard in the list is
            // activated. This path still returns false.
            StellarInputDevice keyboard = InputDevices.Find(x => x.DeviceType == InputDeviceType.Keyboard);

            if (keyboard != null)
            {
                AddInputDevice(keyboard, true);
            }
        }

        return false;
    }

    public void PollGameplayInputs(CallbackPollInput poll)
    {
        // Outside the gameplay contexts no input is set for this poll.
        if (CurrentContext != InputContext.Gameplay && CurrentContext != InputContext.UIAndGameplay)
        {
            return;
        }

        Quantum.Input inputReference;
        inputReference = new Quantum.Input();

        foreach (PlayerInputData playerInputData in PlayersInputData)
        {
            if (playerInputData.InputDeviceIndex != -1 && playerInputData.PlayerIndex == poll.Player)
            {
                StellarInputDevice inputDevice = GetInputDevice(playerInputData.InputDeviceIndex);
                if (inputDevice != null)
                {
                    // Every record for the polled player with a device writes into the same Input
                    // struct by ref.
                    inputDevice.PollGameplayInputs(ref inputReference);

                    // Only the device that last produced input gates the switch into gameplay;
                    // while the gate holds, the method returns before SetInput, so Quantum
                    // receives nothing from this callback for that poll.
                    if (transitioningToGameplayInputs && playerInputData.InputDeviceIndex == LastInputDeviceWithInput)
                    {
                        if(CanTransitionToQuantumInput(inputReference))
                        {
                            transitioningToGameplayInputs = false;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }

        poll.SetInput(inputReference, DeterministicInputFlags.Repeatable);
    }

    public bool GetUIInputDown(UIKey key, string layer = "", bool ignoreContext = false)
    {
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            // Stops at the first device that reports the key, so LastInputDeviceWithInput becomes
            // that device.
            if (GetUIInputDown(inputDevice.DeviceIndex, key, layer, ignoreContext))
            {
                return true;
            }
        }

        return false;
    }

    public bool GetUIInputDown(int deviceIndex, UIKey key, string layer = "", bool ignoreContext = false)
    {
        StellarInputDevice inputDevice = GetInputDevice(deviceIndex);
        InputContext requiredContext = InputContext.UI;
        // With ignoreContext the required context is the current one, so the context check always
        // passes; the device must still be active and the layer must still match.
        if (ignoreContext)
        {
            requiredContext = CurrentContext;
        }

        if (!InputValidation(inputDevice, requiredContext, layer))
        {
            return false;
        }

        if (inputDevice.GetUIInputDown(key))
        {
            LastInputDeviceWithInput = deviceIndex;
            return true;
        }

        return false;
    }

    public bool GetUIInputUp(UIKey key, string layer = "", bool ignoreContext = false)
    {
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            // Stops at the first device that reports the key release.
            if (GetUIInputUp(inputDevice.DeviceIndex, key, layer, ignoreContext))
            {
                return true;
            }
        }

        return false;
    }

    public bool GetUIInputUp(int deviceIndex, UIKey key, string layer = "", bool ignoreContext = false)
    {
        // Same checks as the Down variant, for the frame the key is released.
        StellarInputDevice inputDevice = GetInputDevice(deviceIndex);
        InputContext requiredContext = InputContext.UI;
        if (ignoreContext)
        {
            requiredContext = CurrentContext;
        }

        if (!InputValidation(inputDevice, requiredContext, layer))
        {
            return false;
        }

        if (inputDevice.GetUIInputUp(key))
        {
            LastInputDeviceWithInput = deviceIndex;
            return true;
        }

        return false;
    }

    public bool GetUIInputHold(UIKey key, string layer = "", bool ignoreContext = false)
    {
        for (int i = 0; i < InputDevices.Count; i++)
        {
            // Stops at the first device that reports the key held.
            if (GetUIInputHold(InputDevices[i].DeviceIndex, key, layer, ignoreContext))
            {
                return true;
            }
        }

        return false;
    }

    public bool GetUIInputHold(int deviceIndex, UIKey key, string layer = "", bool ignoreContext = false)
    {
        // Same checks as the Down variant, for a key that is held.
        StellarInputDevice inputDevice = GetInputDevice(deviceIndex);
        InputContext requiredContext = InputContext.UI;
        if (ignoreContext)
        {
            requiredContext = CurrentContext;
        }

        if (!InputValidation(inputDevice, requiredContext, layer))
        {
            return false;
        }

        if (inputDevice.GetUIInputHold(key))
        {
            LastInputDeviceWithInput = deviceIndex;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads every device plus a left click, ignoring the Active flag, context, layer and
    /// InputBlocked.
    /// </summary>
    public bool AnyInput()
    {
        for (int i = 0; i < InputDevices.Count; i++)
        {
            if (InputDevices[i].AnyInput())
            {
                return true;
            }
        }

        if(IsMouseLeftClickPressed())
        {
            return true;
        }

        return false;
    }

    public ControllerKey GetCurrentPressedControllerKey(int inputDeviceIndex)
    {
        for (int i = 0; i < InputDevices.Count; i++)
        {
            StellarInputDevice inputDevice = InputDevices[i];
            if (inputDevice != null && inputDevice.DeviceIndex == inputDeviceIndex && inputDevice.DeviceType != InputDeviceType.Keyboard)
            {
                // Any device in the list that is not a keyboard must be a StellarController, or
                // this cast throws InvalidCastException.
                StellarController stellarController = (StellarController)inputDevice;

                return stellarController.CurrentInputsState.GetCurrentKeyDown();
            }
        }

        return ControllerKey.None;
    }

    public ControllerKey GetControllerKey(int inputDeviceIndex, UIKey key)
    {
        for (int i = 0; i < InputDevices.Count; i++)
        {
            StellarInputDevice inputDevice = InputDevices[i];
            if (inputDevice != null && inputDevice.DeviceIndex == inputDeviceIndex && inputDevice.DeviceType != InputDeviceType.Keyboard)
            {
                StellarController stellarController = (StellarController)inputDevice;

                // Returns the first UI mapping entry for the key; None for keyboards, unknown
                // indices or keys with no mapping.
                foreach (UIControllerMapping input in stellarController.CurrentInputMapping.UIInputs)
                {
                    if (input.UIKey == key)
                    {
                        return input.ControllerKey;
                    }
                }
            }
        }

        return ControllerKey.None;
    }

    public UnityEngine.InputSystem.Key GetCurrentPressedKeyboardKey(int inputDeviceIndex)
    {
        for (int i = 0; i < InputDevices.Count; i++)
        {
            StellarInputDevice inputDevice = InputDevices[i];
            if (inputDevice != null && inputDevice.DeviceIndex == inputDeviceIndex && inputDevice.DeviceType == InputDeviceType.Keyboard)
            {
                // Keyboard counterpart of GetCurrentPressedControllerKey; None for controllers or
                // unknown indices.
                StellarPCKeyboard stellarPCKeyboard = (StellarPCKeyboard)inputDevice;
                
                return stellarPCKeyboard.CurrentInputsState.GetCurrentKeyDown();
            }
        }

        return UnityEngine.InputSystem.Key.None;
    }

    public void CleanInputDevice(int deviceIndex)
    {
        StellarInputDevice inputDevice = GetInputDevice(deviceIndex);
        if(inputDevice == null)
        {
            return;
        }

        inputDevice.CleanInputs();
    }

    public void CleanAllInputDevices()
    {
        foreach (StellarInputDevice inputDevice in InputDevices)
        {
            // Skips null entries in the device list.
            inputDevice?.CleanInputs();
        }
    }

    private bool InputValidation(StellarInputDevice inputDevice, InputContext context, string layer = "")
    {
        if (inputDevice == null)
        {
            return false;
        }

        if (!inputDevice.Active)
        {
            return false;
        }

        // Exact string match. Before SetInputMode or CleanInputModes has run, CurrentLayer is
        // null, so a query with the default empty layer fails.
        if (CurrentLayer != layer)
        {
            return false;
        }

        // UIAndGameplay satisfies any required context.
        if (CurrentContext != context && CurrentContext != InputContext.UIAndGameplay)
        {
            return false;
        }

        return true;
    }

    public bool IsMouseLeftClickPressed()
    {
        // GetKeyDown is true only in the frame the button goes down; IsMouseLeftClickHold stays
        // true while it is held.
        return UnityEngine.Input.GetKeyDown(KeyCode.Mouse0);
    }

    public bool IsMouseLeftClickHold()
    {
        return UnityEngine.Input.GetKey(KeyCode.Mouse0);
    }

    public bool IsMouseRightClickPressed()
    {
        return UnityEngine.Input.GetKeyDown(KeyCode.Mouse1);
    }

    public Vector3 GetDirectionMovementLocal(int deviceIndex, bool useYAxis = false)
    {
        Vector3 direction = Vector3.zero;

        // Uses the UI queries with the default layer and no context override, so it is only
        // non-zero in UI contexts with an empty layer. Up wins over Down and Right wins over Left.
        // The result is not normalized: Up plus Right gives (1,0,1), length about 1.41.
        if (GetUIInputHold(deviceIndex, UIKey.Up))
        {
            direction += useYAxis ? Vector3.up : Vector3.forward;
        }
        else if (GetUIInputHold(deviceIndex, UIKey.Down))
        {
            direction += useYAxis ? Vector3.down : Vector3.back;
        }

        if (GetUIInputHold(deviceIndex, UIKey.Right))
        {
            direction += Vector3.right;
        }
        else if (GetUIInputHold(deviceIndex, UIKey.Left))
        {
            direction += Vector3.left;
        }

        return direction;
    }

    public Vector3 GetSecondDirectionMovementLocal(int deviceIndex, bool useZAxis = false)
    {
        Vector3 direction = Vector3.zero;

        StellarInputDevice inputDevice = GetInputDevice(deviceIndex);
        // A missing or inactive device gives zero before any key is read.
        if (inputDevice == null || !inputDevice.Active)
        {
            return Vector3.zero;
        }

        if (GetUIInputHold(deviceIndex, UIKey.Up2))
        {
            direction += Vector3.up;
        }
        else if (GetUIInputHold(deviceIndex, UIKey.Down2))
        {
            direction += Vector3.down;
        }

        if (GetUIInputHold(deviceIndex, UIKey.Right2))
        {
            // useZAxis turns the horizontal axis into depth: Up2 plus Right2 gives (0,1,1).
            direction += useZAxis ? Vector3.forward : Vector3.right;
        }
        else if (GetUIInputHold(deviceIndex, UIKey.Left2))
        {
            direction += useZAxis ? Vector3.back : Vector3.left;
        }

        return direction;
    }

    public InputProfile GetDefaultProfile(InputDeviceType inputDeviceType)
    {
        InputProfile defaultProfile;
        defaultProfile = new InputProfile();

        defaultProfile.InputDeviceType = inputDeviceType;
        // Each call instantiates fresh copies of the mapping and settings assets.
        KeyboardMapping keyboardMapping = UnityEngine.Object.Instantiate(stellarData.KeyboardMappingFile);
        defaultProfile.KeyboardInputMapping = keyboardMapping.Mapping;

        if (inputDeviceType == InputDeviceType.Keyboard)
        {
            foreach(ControllerMappingData controllerMappingData in stellarData.ControllerMappingFiles)
            {
                // A keyboard profile also gets the Xbox controller mapping; with several Xbox
                // entries the last one wins because the loop does not break.
                if(controllerMappingData.ControllerType == InputDeviceType.XboxController)
                {
                    ControllerMapping controllerMapping = UnityEngine.Object.Instantiate(controllerMappingData.File);
                    defaultProfile.ControllerInputMapping = controllerMapping.Mapping;
                }
            }
        }
        else
        {
            bool assigned = false;

            foreach (ControllerMappingData controllerMappingData in stellarData.ControllerMappingFiles)
            {
                // Exact type match, with the last matching entry winning.
                if(inputDeviceType == controllerMappingData.ControllerType)
                {
                    ControllerMapping controllerMapping = UnityEngine.Object.Instantiate(controllerMappingData.File);
                    defaultProfile.ControllerInputMapping = controllerMapping.Mapping;
                    assigned = true;
                }
            }

            if (!assigned)
            {
                // Joy-Cons with no mapping of their own fall back to the first SwitchController
                // mapping; other unmatched types leave ControllerInputMapping unset.
                if(inputDeviceType == InputDeviceType.SwitchJoyLeft || inputDeviceType == InputDeviceType.SwitchJoyRight)
                {
                    foreach (ControllerMappingData controllerMappingData in stellarData.ControllerMappingFiles)
                    {
                        if (controllerMappingData.ControllerType == InputDeviceType.SwitchController)
                        {
                            ControllerMapping controllerMapping = UnityEngine.Object.Instantiate(controllerMappingData.File);
                            defaultProfile.ControllerInputMapping = controllerMapping.Mapping;
                            break;
                        }
                    }
                }
            }
        }

        DefaultPlayerSettings playerSettings = UnityEngine.Object.Instantiate(stellarData.DefaultPlayerSettings);
        defaultProfile.PlayerSettings = playerSettings.PlayerSettings;

        return defaultProfile;
    }

    public PlayerSettings GetDefaultPlayerSettings()
    {
        DefaultPlayerSettings playerSettings = UnityEngine.Object.Instantiate(stellarData.DefaultPlayerSettings);
        return playerSettings.PlayerSettings;
    }

    public void AssignInputProfile(int profileIndex, int playerIndex)
    {
        // The profile index is stored on every record of the player, even when no device is found
        // below.
        for (int i = 0; i < PlayersInputData.Count; i++)
        {
            if (PlayersInputData[i].PlayerIndex == playerIndex)
            {
                PlayersInputData[i].ProfileIndex = profileIndex;
            }
        }

        int inputDeviceIndex = GetPlayerInputDeviceIndex(playerIndex);
        StellarInputDevice inputDevice = GetInputDevice(inputDeviceIndex);
        if(inputDevice == null)
        {
            return;
        }

        InputProfile profile;
        // -1 or an out-of-range index selects the default profile. Example: with 2 profiles, an
        // index of 2 uses the default.
        if (profileIndex == -1 || profileIndex >= Profiles.Count)
        {
            // Assign default profile
            profile = GetDefaultProfile(inputDevice.DeviceType);
        }
        else
        {
            profile = Profiles[profileIndex];
        }

        if (inputDevice.DeviceType == InputDeviceType.Keyboard)
        {
            StellarPCKeyboard stellarPCKeyboard = (StellarPCKeyboard)inputDevice;
            // A debug keyboard keeps its current mapping.
            if(!stellarPCKeyboard.DebugKeyboard)
            {
                stellarPCKeyboard.CurrentInputMapping = profile.KeyboardInputMapping;
            }
        }
        else
        {
            StellarController stellarController = (StellarController)inputDevice;
            stellarController.AssignMapping(profile.ControllerInputMapping);
            // A fresh default profile for the controller's own type is built so its UI inputs can
            // replace the profile's, meaning UI bindings always follow that default.
            InputProfile defaultXBOXProfile = GetDefaultProfile(stellarController.DeviceType);

            // UI inputs always use the default mapping of the controller type
            stellarController.CurrentInputMapping.UIInputs = defaultXBOXProfile.ControllerInputMapping.UIInputs;
        }

        // Settings go to the first local player with this index; if none matches, they are not
        // applied.
        for (int i = 0; i < dataSystem.LocalPlayers.Count; i++)
        {
            if (dataSystem.LocalPlayers[i].PlayerIndex == playerIndex)
            {
                dataSystem.LocalPlayers[i].PlayerSettings = profile.PlayerSettings;
                return;
            }
        }
    }

    public int GeneratePlayerIndex()
    {
        // Returns the lowest non-negative index not used by any record. Example: used {0,2} gives
        // 1. Unlike GenerateDeviceIndex, gaps are reused.
        HashSet<int> usedNumbers = new HashSet<int>();
        foreach (PlayerInputData playerInputData in PlayersInputData)
        {
            usedNumbers.Add(playerInputData.PlayerIndex);
        }

        int number = 0;
        for (; usedNumbers.Contains(number); number++) { }

        return number;
    }

    public bool IsPlayerUsingKeyboard(int playerIndex = -1)
    {
        if(playerIndex == -1)
        {
            // -1 means player 1, as given by dataSystem.
            playerIndex = dataSystem.Player1Index;
        }

        StellarInputDevice inputDevice = inputSystem.GetPlayerInputDevice(playerIndex);

        if (inputDevice == null)
        {
            return false;
        }

        return inputDevice.DeviceType == InputDeviceType.Keyboard;
    }

    private bool CanTransitionToQuantumInput(Quantum.Input inputReference)
    {
        // Two-step gate. Example: the first poll after the switch carries flag X, so X is stored
        // and the gate holds; polls that still carry X keep holding; the first poll with any other
        // flag, including None, resets the stored flag and opens the gate. A first poll with None
        // opens it at once.
        if(previousInputFlag == InputFlag.None)
        {
            if(inputReference.InputFlag == InputFlag.None)
            {
                return true;
            }

            previousInputFlag = inputReference.InputFlag;
            return false;
        }

        if(inputReference.InputFlag == previousInputFlag)
        {
            return false;
        }

        previousInputFlag = InputFlag.None;
        return true;
    }

    private void OnDestroy()
    {
        // Matches the subscription made in Initialize.
        StellarEvents.LoadingScene -= OnLoadingScene;
    }
}
