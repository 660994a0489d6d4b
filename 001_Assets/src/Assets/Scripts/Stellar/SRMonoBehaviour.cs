using UnityEngine;

public class SRMonoBehaviour : MonoBehaviour
{
	protected StellarManager            stellarManager            => StellarManager.Instance;
	protected StellarPlatformSystem     stellarPlatformSystem     => StellarManager.Instance.PlatformSystem;
	protected StellarDataSystem         stellarDataSystem         => StellarManager.Instance.DataSystem;
	protected StellarSettingsSystem     stellarSettingsSystem     => StellarManager.Instance.SettingsSystem;
	protected StellarInputSystem        stellarInputSystem        => StellarManager.Instance.InputSystem;
	protected StellarOnlineSystem       stellarOnlineSystem       => StellarManager.Instance.OnlineSystem;
	protected StellarSimulationSystem   stellarSimulationSystem   => StellarManager.Instance.SimulationSystem;
	protected StellarUISystem           stellarUISystem           => StellarManager.Instance.UISystem;
	protected StaltaRioudioSystem       staltaRioudioSystem       => StellarManager.Instance.AudioSystem;
	protected StellarCameraSystem       stellarCameraSystem       => StellarManager.Instance.CameraSystem;
	protected StellarFileLoadingSystem  stellarFileLoadingSystem  => StellarManager.Instance.FileLoadingSystem;
	protected StellarGameModeSystem     stellarGameModeSystem     => StellarManager.Instance.GameModeSystem;
	protected StellarGameTimeSystem     stellarGameTimeSystem     => StellarManager.Instance.GameTimeSystem;

	protected StellarData               stellarData               => StellarManager.Instance.Data;

	protected SceneLoader               sceneLoader               => GameManager.Instance.SceneLoader;
	protected DataManager               dataManager               => GameManager.Instance.DataManager;
	protected SettingsManager           settingsManager           => GameManager.Instance.SettingsManager;
	protected SaveManager               saveManager               => GameManager.Instance.SaveManager;
	protected OnlineManager             onlineManager             => GameManager.Instance.OnlineManager;
	protected SimulationManager         simulationManager         => GameManager.Instance.SimulationManager;
	protected UIManager                 uiManager                 => GameManager.Instance.UIManager;
	protected AudioManager              audioManager              => GameManager.Instance.AudioManager;
	protected MatchResourcesManager     matchResourcesManager     => GameManager.Instance.MatchResourcesManager;
	protected GameStateManager          gameStateManager          => GameManager.Instance.GameStateManager;
	protected FileLoadingManager        fileLoadingManager        => GameManager.Instance.FileLoadingManager;
	protected AchievementsManager       achievementsManager       => GameManager.Instance.AchievementsManager;
	protected AnalyticsManager          analyticsManager          => GameManager.Instance.AnalyticsManager;
}
