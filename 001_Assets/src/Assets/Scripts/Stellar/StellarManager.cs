/*
 * Central scene object that holds the game system references and drives start-up. Awake optionally
 * runs Initialization, which publishes the static Instance, loads StellarData, and instantiates
 * and starts the platform system. PlatformInitialized then initialises the core systems in a fixed
 * order and raises StellarInitialized. It also reads version strings from a bundled build manifest
 * and tears down simulation and online state on quit.
 */
using System;
using UnityEngine;

public class StellarManager : MonoBehaviour
{
    /// <summary>
    /// This is static and shared by all instances. It is raised at the end of PlatformInitialized
    /// and skipped when nothing subscribes.
    /// </summary>
    public static OnStellarInitialized StellarInitialized;
    public delegate void OnStellarInitialized();

	public static StellarManager Instance;

    public bool AutoInitialize;
    
	[Header("Stellar Systems")]
    public StellarDataSystem        DataSystem;
    public StellarSettingsSystem    SettingsSystem;
    public StellarInputSystem       InputSystem;
    public StellarSaveSystem        SaveSystem;
    public StellarOnlineSystem      OnlineSystem;
    public StellarSimulationSystem  SimulationSystem;
    public StellarUISystem          UISystem;
    public StaltaRioudioSystem       AudioSystem;
    public StellarCameraSystem      CameraSystem;
    public StellarDLCSystem         DLCSystem;
	public StellarSceneLoadingSystem	SceneLoadingSystem;
	public StellarFileLoadingSystem	FileLoadingSystem;
	public StellarGameModeSystem	GameModeSystem;
	public StellarGameTimeSystem	GameTimeSystem;

	[NonSerialized]
	public StellarPlatformSystem PlatformSystem;

	[NonSerialized]
	public StellarData   Data;

    public StellarDebugSystem   DebugSystem;

    public LoadingState LoadingState { get; set; }

    private void Awake ()
    {
        if (AutoInitialize)
        {
            Initialization();
        }
    }

    public void Initialization()
    {
	    // Set first, because every StellarMonoBehaviour accessor goes through Instance and fails
	    // while it is null.
	    Instance = this;
	    Data = FileLoadingSystem.LoadStellarData();
		
		GamePlatform platform = GamePlatform.Steam;

	    // Instantiates a copy of the object Data returns as a child of this one, so Data must be
	    // loaded before this line.
	    PlatformSystem = Instantiate(Data.GetPlatformSystem(platform), transform);
	    PlatformSystem.InitializePlatform();
    }

    public void PlatformInitialized()
    {
		// The order is settings, data, input, camera, audio, game time, online and scene loading,
		// and the event fires only after all eight.
		SettingsSystem.Initialize();
		DataSystem.Initialize();
		InputSystem.Initialize();
		CameraSystem.Initialize();
		AudioSystem.Initialize();
		GameTimeSystem.Initialize();
		OnlineSystem.Initialize();
		SceneLoadingSystem.Initialize();
		
		StellarInitialized?.Invoke();
    }

    public string GetFullGameVersion()
    {
	    BuildManifest manifest = LoadBuildManifest();
	    
	    if (manifest != null)
	    {
		    // A version of "1.2" with subversion "beta" gives "1.2 (beta)". An empty string means
		    // no manifest was found.
		    string fullVersion = $"{manifest.version} ({manifest.subversion})";
		    return fullVersion;
	    }
	    return "";
    }
    
    public string GetVersionBuildString()
    {
	    BuildManifest manifest = LoadBuildManifest();
	    
	    if (manifest != null)
	    {
		    // A version of "1.2" with build 345 gives "v1.2+345".
		    string fullVersion = $"v{manifest.version}+{manifest.buildNumber}";
		    return fullVersion;
	    }
	    return "";
    }

    private BuildManifest LoadBuildManifest()
    {
	    // Reloaded on every version call. The path is relative to a Resources folder and has no
	    // extension.
	    TextAsset jsonFile = Resources.Load<TextAsset>("BuildData/BuildManifest");
	    
	    if (jsonFile != null)
	    {
		    BuildManifest manifest = JsonUtility.FromJson<BuildManifest>(jsonFile.text);
		    return manifest;
	    }
	    Debug.LogError("BuildManifest.json not found at path: 'Assets/Resources/BuildManifest'");
	    return null;
    }

    public bool IsLoadingActive()
    {
	    if (LoadingState == LoadingState.None || LoadingState == LoadingState.Disconnection)
		    return false;
	    
	    return true;
    }

    private void OnApplicationQuit()
    {
	    // Ends a running simulation before the online data is cleared and the client reference
	    // dropped.
	    if (SimulationSystem.SimulationActive)
		    SimulationSystem.FinishSimulation();
	    
	    OnlineSystem.CleanOnlineData();
	    OnlineSystem.Client = null;
    }
}

[Serializable]
public class BuildManifest
{
	public string build;
	public string date;
	public string version;
	public string subversion;
	public string revision;
	public int    buildNumber;
}
