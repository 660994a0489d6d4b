using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using UnityEngine;

/// <summary>
/// The game's data that the Stellar systems read: platforms, characters, stages, screens, input mappings and icons,
/// simulation and online settings, camera settings.
/// </summary>
[CreateAssetMenu(fileName = "StellarData", menuName = "ScriptableObjects/Stellar/StellarData")]
public class StellarData : ScriptableObject
{
    [Header("Platforms")]
    public List<StellarPlatformSystem> PlatformSystems = new List<StellarPlatformSystem>();

    [Header("Game")]
    public CharactersDetails CharactersDetails;
    public StagesData StagesData;
    public ScreenScenesData ScreenScenesData;
    public StellarPlayer DefaultPlayerData;
    public bool ForceEnglishLanguage;

    [Header("Input")]
    public KeyboardMapping KeyboardMappingFile;
    public List<ControllerMappingData> ControllerMappingFiles = new List<ControllerMappingData>();
    public bool EnableKeyboardDebugMapping;
    public List<KeyboardMapping> DebugKeyboardMappingFiles = new List<KeyboardMapping>();
    public DefaultPlayerSettings DefaultPlayerSettings;
    public KeyboardIcons KeyboardIcons;
    public List<ControllerIcons> ControllerIcons = new List<ControllerIcons>();

    [Header("Simulation")]
    public DeterministicSessionConfigAsset DeterministicConfig;
    public AssetRefSimulationConfig SimulationConfig;
    public AssetRefSimulationConfig TrainingSimulationConfig;
    public int LocalPlayerCount = 4;
    public float SimulationLoadingTimeout = 30f;

    [Header("Online")]
    public PhotonServerSettings PhotonServerSettings;
    public string OnlineVersion;
    public List<RegionData> Regions = new List<RegionData>();
    public int LobbyMaxPlayers = 4;
    public int DefaultInputDelay;
    public int SlowInputDelay;
    public float OnlineLoadingTimeout = 30f;
    public bool DisablePlatformLobbies;

    [Header("Camera")]
    public CameraShakePresets CameraShakePresets;
    public SimpleAABB DefaultViewPort;
    public FPVector2 SinglePlayerCameraOffset;
    public FP SinglePlayerMovementSmoothing;
    public FP MaxBoostVelocity;
    public FP MinZoom;
    public FP MaxZoom;
    public FP ZoomInSpeed;
    public FP ZoomOutSpeed;

    public StellarPlatformSystem GetPlatformSystem(GamePlatform platform)
    {
        foreach (StellarPlatformSystem platformSystem in PlatformSystems)
        {
            if (platformSystem.Platform == platform)
                return platformSystem;
        }

        Debug.LogError("No platform system for platform: " + platform);
        return null;
    }

    public RegionData GetRegionData(string code)
    {
        int index = Regions.FindIndex(region => region.PhotonCode == code);
        if (index == -1)
        {
            Debug.LogError("Not found region data for code: " + code);
            return new RegionData();
        }

        return Regions[index];
    }

    public bool IsCharacterValid(int characterID)
    {
        return CharactersDetails.GetCharacterDetails(characterID) != null;
    }
}
