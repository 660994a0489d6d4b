using Photon.Deterministic;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Input = UnityEngine.Input;

public class CheatsManager : MonoBehaviour
{
    public float CameraMoveSpeed;
    public float CameraRotationSpeed;
    public GameObject PlayerStatsMenu;
    public GameObject Menu;
    public Toggle BlastzoneActiveStateToggle;
    public Toggle GameUIActiveStateToggle;
    public Toggle KeepGameFreezeToggle;
    public Toggle FlyModeToggle;
    public Toggle ShowPlayerStatsToggle;
    public TMP_Dropdown TargetCharacterDropdown;
    public TMP_Dropdown ItemToEquipDropdown;
    public TMP_Dropdown CameraModeDropdown;
    public TMP_Dropdown CameraZoomDropdown;
    public GameObject StillCameraSettingsContainer;
    public TMP_InputField CameraManualZoomField;
    public Toggle FreezeCameraToggle;

    public Toggle MuteAllSFXToggle;
    public Toggle MuteMusicToggle;
    public Toggle MuteAmbientSFXToggle;
    public Toggle MuteGeneralSFXToggle;

    private DispatcherSubscription debugAlertSubscription;
    private bool isSimulationActive;
    private GameSpeedModifier freezeGameSpeedModifier = new GameSpeedModifier(new HashString("FreezeGame"), FP._0, true);
    private int targetCharacterIndex = 1;
    private HashString itemToEquip;

    private UIManager uiManager { get { return GameManager.Instance.UIManager; } }
    private SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }
    private StellarSimulationSystem stellarSimulationSystem { get { return StellarManager.Instance.SimulationSystem; } }
    private StellarInputSystem stellarInputSystem { get { return StellarManager.Instance.InputSystem; } }
    private StellarCameraSystem stellarCameraSystem { get { return StellarManager.Instance.CameraSystem; } }
    private StaltaRioudioSystem audioSystem { get { return StellarManager.Instance.AudioSystem; } }

    void Awake()
    {
#if !DEV && !SRDEV
        Destroy(gameObject);
#else
        StellarSimulationSystem.SimulationStarted += SimulationStarted;
        StellarSimulationSystem.SimulationEnded += SimulationEnded;
#endif
    }

    unsafe void Update()
    {
#if !DEV && !SRDEV
        return;
#endif

        if (!isSimulationActive)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            Menu.SetActive(!Menu.activeSelf);

            if (Menu.activeSelf)
            {
                Frame frame = QuantumRunner.Default.Game.Frames.Verified;

                SpeedRunnersMatchHUD matchHUD = FindFirstObjectByType<SpeedRunnersMatchHUD>();
                if (matchHUD != null)
                {
                    GameUIActiveStateToggle.isOn = matchHUD.GetVisibilityState();
                }

                if (Blastzone.TryFind(frame, out Blastzone* blastzone))
                {
                    BlastzoneActiveStateToggle.isOn = blastzone->TriggerEnabled;
                }

                stellarInputSystem.SetInputMode("", InputContext.UI);

                DispatchableCommand command = new CommandAddGameSpeedModifier()
                {
                    GameSpeedModifier = freezeGameSpeedModifier
                };

                stellarSimulationSystem.SendCommand(command);

                FreezeCameraToggle.isOn = !stellarCameraSystem.StillCamera.FollowGameCamera;
            }
            else
            {
                stellarInputSystem.SetInputMode("", InputContext.Gameplay);
                if (!KeepGameFreezeToggle.isOn)
                {
                    DispatchableCommand command = new CommandRemoveGameSpeedModifier()
                    {
                        ModifierID = freezeGameSpeedModifier.ID.Hash,
                    };

                    stellarSimulationSystem.SendCommand(command);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.F3))
        {
            ToggleNPCs();
        }

        if (Menu.activeSelf && stellarCameraSystem.ActiveCameraID == stellarCameraSystem.StillCameraID)
        {
            Vector3 positionInput = Vector3.zero;
            Vector3 rotationInput = Vector3.zero;

            // Camera Movement
            if (stellarInputSystem.GetUIInputHold(UIKey.Up))
            {
                if (stellarInputSystem.GetUIInputHold(UIKey.BumperR))
                {
                    positionInput.z = CameraMoveSpeed;
                }
                else
                {
                    positionInput.y = CameraMoveSpeed;
                }
            }
            else if (stellarInputSystem.GetUIInputHold(UIKey.Down))
            {
                if (stellarInputSystem.GetUIInputHold(UIKey.BumperR))
                {
                    positionInput.z = -CameraMoveSpeed;
                }
                else
                {
                    positionInput.y = -CameraMoveSpeed;
                }
            }

            if (stellarInputSystem.GetUIInputHold(UIKey.Left))
            {
                positionInput.x = -CameraMoveSpeed;
            }
            else if (stellarInputSystem.GetUIInputHold(UIKey.Right))
            {
                positionInput.x = CameraMoveSpeed;
            }

            // Camera Rotation
            if (stellarInputSystem.GetUIInputHold(UIKey.Up2))
            {
                rotationInput.x = -CameraRotationSpeed;
            }
            else if (stellarInputSystem.GetUIInputHold(UIKey.Down2))
            {
                rotationInput.x = CameraRotationSpeed;
            }

            if (stellarInputSystem.GetUIInputHold(UIKey.Left2))
            {
                if (stellarInputSystem.GetUIInputHold(UIKey.BumperR))
                {
                    rotationInput.z = CameraRotationSpeed;
                }
                else
                {
                    rotationInput.y = -CameraRotationSpeed;
                }
            }
            else if (stellarInputSystem.GetUIInputHold(UIKey.Right2))
            {
                if (stellarInputSystem.GetUIInputHold(UIKey.BumperR))
                {
                    rotationInput.z = -CameraRotationSpeed;
                }
                else
                {
                    rotationInput.y = CameraRotationSpeed;
                }
            }

            stellarCameraSystem.StillCamera.CameraRotation += rotationInput * Time.deltaTime;
            stellarCameraSystem.StillCamera.CameraOffset += positionInput * Time.deltaTime;
        }
    }

    public void SimulationStarted()
    {
        debugAlertSubscription = QuantumEvent.Subscribe<EventDebugAlert>(this, ShowAlertCallback);
        isSimulationActive = true;
    }

    public void SimulationEnded()
    {
        QuantumEvent.Unsubscribe(debugAlertSubscription);
        isSimulationActive = false;
        Menu.SetActive(false);
    }

    public void OnTargetCharacterChanged()
    {
        targetCharacterIndex = TargetCharacterDropdown.value + 1;
    }

    public void OnItemToEquipChanged()
    {
        if (ItemToEquipDropdown.options[ItemToEquipDropdown.value].text == "None")
        {
            itemToEquip = default(HashString);
            return;
        }

        itemToEquip = new HashString(ItemToEquipDropdown.options[ItemToEquipDropdown.value].text);
    }

    public void EquipItem()
    {

        if (TryFindCharacterEntity(targetCharacterIndex, out EntityRef targetEntity))
        {
            CommandEquipItem command = new CommandEquipItem()
            {
                EntityRef = targetEntity,
                ItemHash = itemToEquip.Hash
            };

            stellarSimulationSystem.SendCommand(command);
        }
    }

    public void ClearBoost()
    {
        if (TryFindCharacterEntity(targetCharacterIndex, out EntityRef targetEntity))
        {
            CommandClearSpeedBoost command = new CommandClearSpeedBoost()
            {
                EntityRef = targetEntity,
            };

            stellarSimulationSystem.SendCommand(command);
        }
    }

    public void FillBoost()
    {
        if (TryFindCharacterEntity(targetCharacterIndex, out EntityRef targetEntity))
        {
            CommandAddSpeedBoost command = new CommandAddSpeedBoost()
            {
                EntityRef = targetEntity,
                Amount = 1000
            };

            stellarSimulationSystem.SendCommand(command);
        }
    }

    private bool TryFindCharacterEntity(int characterIndex, out EntityRef targetEntity)
    {
        targetEntity = EntityRef.None;

        var filter = QuantumRunner.Default.Game.Frames.Verified.Filter<StellarCharacter>();
        while (filter.Next(out EntityRef entity, out StellarCharacter character))
        {
            if (character.PlayerRef._index != characterIndex)
            {
                continue;
            }

            targetEntity = entity;
            return true;
        }

        return false;
    }

    public void UpdateBlastzoneActiveState()
    {
        DispatchableCommand command = new CommandToggleBlastzone()
        {
            BlastzoneActive = BlastzoneActiveStateToggle.isOn
        };

        stellarSimulationSystem.SendCommand(command);
    }

    public void ToggleNPCs()
    {
        DispatchableCommand command = new CommandToggleNPCs();
        stellarSimulationSystem.SendCommand(command);
    }

    public void UpdateGameUIActiveState()
    {
        var CurrentHud = FindFirstObjectByType<SpeedRunnersMatchHUD>();
        if(CurrentHud == null)
        {
            return;
        }
        CurrentHud.SetVisibility(GameUIActiveStateToggle.isOn);
        
    }

    public void UpdateFlyModeState()
    {
        CommandToggleFlyMode command = new CommandToggleFlyMode()
        {
            Active = FlyModeToggle.isOn
        };

        stellarSimulationSystem.SendCommand(command);
    }

    public void UpdateShowPlayerStatsVisibility()
    {
        PlayerStatsMenu.SetActive(ShowPlayerStatsToggle.isOn);
    }

    public void OnCameraModeChanged()
    {
        HashString cameraID = stellarCameraSystem.StageCameraID;
        if (CameraModeDropdown.value == 1)
        {
            cameraID = stellarCameraSystem.StillCameraID;

            if (stellarCameraSystem.ActiveCameraID != cameraID)
            {
                stellarCameraSystem.StillCamera.transform.position = stellarCameraSystem.ActiveCamera.transform.position;
                stellarCameraSystem.StillCamera.transform.rotation = stellarCameraSystem.ActiveCamera.transform.rotation;
            }

            StillCameraSettingsContainer.SetActive(true);
        }
        else
        {
            StillCameraSettingsContainer.SetActive(false);
        }

        stellarCameraSystem.EnableCustomCamera(cameraID, false);
    }

    public void OnCameraZoomPresetChanged()
    {
        stellarCameraSystem.StillCamera.ZoomPreset = (ZoomPresets)CameraZoomDropdown.value;

        if (stellarCameraSystem.StillCamera.ZoomPreset == ZoomPresets.Manual)
        {
            CameraManualZoomField.gameObject.SetActive(true);
        }
        else
        {
            CameraManualZoomField.gameObject.SetActive(false);
        }
    }

    public void OnCameraManualZoomChanged()
    {
        if (float.TryParse(CameraManualZoomField.text, out float value))
        {
            stellarCameraSystem.StillCamera.ManualZoom = value;
            return;
        }

        stellarCameraSystem.StillCamera.ManualZoom = 1;
    }
    public void OnFreezeCameraUpdate()
    {
        stellarCameraSystem.StillCamera.FollowGameCamera = !FreezeCameraToggle.isOn;
    }

    public void OnMuteAllSFXToggle()
    {
        if (MuteAllSFXToggle.isOn)
        {
            audioSystem.SetBusVolume("", 0f);
            return;
        }

        audioSystem.SetBusVolume("", saveManager.Data.MasterVolume);
    }
    public void OnMuteMusicToggle()
    {
        if (MuteMusicToggle.isOn)
        {
            audioSystem.SetBusVolume("Music", 0f);
            return;
        }

        audioSystem.SetBusVolume("Music", saveManager.Data.MusicVolume);
    }
    public void OnMuteAmbientSFXToggle()
    {
        if (MuteAmbientSFXToggle.isOn)
        {
            audioSystem.SetBusVolume("AMB", 0f);
            return;
        }

        audioSystem.SetBusVolume("AMB", saveManager.Data.AmbientVolume);
    }
    public void OnMuteGeneralSFXToggle()
    {
        if (MuteGeneralSFXToggle.isOn)
        {
            audioSystem.SetBusVolume("Sound Effects", 0f);
            return;
        }

        audioSystem.SetBusVolume("Sound Effects", saveManager.Data.SoundsVolume);
    }

    private void ShowAlertCallback(EventDebugAlert callback)
    {
    }
}
