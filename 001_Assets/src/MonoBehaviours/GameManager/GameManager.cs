/*
 * Holds the persistent singleton that owns references to every manager and starts them in a fixed
 * order. Awake keeps the first instance across scene loads and destroys any later copy. It then
 * hooks the platform's save-ready and initialized events and starts the toolkit. SaveManager is
 * initialized when the save system is ready, the other managers when the toolkit reports it is
 * initialized, and only after that is Initialized set. Quitting marks the save as closed correctly
 * and writes it.
 */
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// Stellar toolkit links and stuff
    /// </summary>
    public StellarManager Stellar;

    public SceneLoader SceneLoader;

    [Header("Managers")]
    public DataManager DataManager;

    public SettingsManager SettingsManager;
    public SaveManager SaveManager;
    public OnlineManager OnlineManager;
    public SimulationManager SimulationManager;
    public UIManager UIManager;
    public AudioManager AudioManager;
    public CameraManager CameraManager;
    public MatchResourcesManager MatchResourcesManager;
    public GameModeManager GameModeManager;
    public CheatsManager CheatsManager;
    public GameStateManager GameStateManager;
    public FileLoadingManager FileLoadingManager;
    public InvitationManager InvitationManager;
    public AchievementsManager AchievementsManager;
    public AnalyticsManager AnalyticsManager;

    public bool Initialized {get; set;}
    public bool LaunchAssetsPreloaded { get; set; }
    public bool GameJustStarted { get; set; }
    private SaveManager saveManager => Instance.SaveManager;

    private void Awake()
    {
        //Variables
        GameJustStarted = true;

        //Singleton Setup
        if (Instance == null)
        {
            // The first instance survives scene changes and becomes the shared Instance.
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            // A second copy is turned off at once and then destroyed. The return keeps it from
            // subscribing handlers or starting the toolkit again.
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }

        //Events Init
        StellarPlatformEvents.SaveSystemReady += SaveSystemReady;
        StellarManager.StellarInitialized += StellarInitialized;
        Application.wantsToQuit += OnWantsToQuit;

        // The handlers are attached before this call, so any event it raises, even right away,
        // reaches them.
        Stellar.Initialization();
    }

    private bool OnWantsToQuit()
    {
        // Returning true lets the application quit once the save has been written with this flag.
        saveManager.Data.ClosedCorrectly = true;
        saveManager.Save();
        return true;
    }

    private void StellarInitialized()
    {
        // Unsubscribing makes the setup run once, even if the event fires again.
        StellarManager.StellarInitialized -= StellarInitialized;

        // Managers start in this order. Initialized turns true only after the last one returns.
        InvitationManager.Initialize();
        DataManager.Initialize();
        AudioManager.Initialize();
        CameraManager.Initalize();
        UIManager.Initialize();
        OnlineManager.Initialize();
        AchievementsManager.Initialize();
        GameStateManager.Initialize();
        AnalyticsManager.Initialize();

        Initialized = true;
    }

    private void SaveSystemReady()
    {
        StellarPlatformEvents.SaveSystemReady -= SaveSystemReady;

        SaveManager.Initialize();
    }

    public void SetDefaultLocalPlayer(bool gameLaunch = false)
    {
        Stellar.DataSystem.SetDefaultPlayer();
        Stellar.InputSystem.CleanPlayersInputData();
        // By default the device that last gave input is bound.
        int device = Stellar.InputSystem.LastInputDeviceWithInput;
        
        if (gameLaunch)
        {
            // At launch the last active device is used instead and also stored as the last device
            // with input, so later calls bind the same device.
            device = Stellar.InputSystem.LastActiveInputDevice;
            Stellar.InputSystem.LastInputDeviceWithInput = Stellar.InputSystem.LastActiveInputDevice;
        }

        // The default player always takes slot 0 with the saved default profile.
        Stellar.InputSystem.AddPlayerInputData(0, device, SaveManager.Data.DefaultProfile);
    }

    public void SetDefaultMatchData()
    {
        DataManager.StellarSystem.MatchData.StageID = StageID.Metro;
        StageData stageData = Stellar.Data.StagesData.GetStageData(StageID.Metro);
        // Takes the first layout of the Metro stage, so that stage needs at least one layout.
        DataManager.StellarSystem.MatchData.StageLayout = stageData.Layouts[0].LayoutID;
    }

    public static void SpawnGameManager()
    {
        // WaitForCompletion blocks until the prefab exists, so the new object's Awake has run when
        // this returns.
        GameObject gameManagerInstance = Addressables.InstantiateAsync("Assets/Prefabs/Managers/GameManager.prefab", Vector3.zero, Quaternion.identity, null, true).WaitForCompletion();
        gameManagerInstance.name = "GameManager";
    }
}
