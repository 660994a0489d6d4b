/*
 * Base class that gives subclasses shorthand access to the systems and data held by
 * StellarManager.Instance. Each property reads Instance afresh on every access, so nothing is
 * cached. Any access before Initialization assigns Instance throws a NullReferenceException.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class StellarMonoBehaviour : MonoBehaviour
{
   	protected StellarManager          stellarManager    => StellarManager.Instance;
	/// <summary>
	/// Null until Initialization has loaded data and instantiated the platform system.
	/// </summary>
	protected StellarPlatformSystem   platformSystem    => StellarManager.Instance.PlatformSystem;
	protected StellarDataSystem       dataSystem        => StellarManager.Instance.DataSystem;
	protected StellarSettingsSystem   settingsSystem    => StellarManager.Instance.SettingsSystem;
	protected StellarInputSystem      inputSystem       => StellarManager.Instance.InputSystem;
	protected StellarSaveSystem       saveSystem        => StellarManager.Instance.SaveSystem;
	protected StellarOnlineSystem     onlineSystem      => StellarManager.Instance.OnlineSystem;
	protected StellarSimulationSystem simulationSystem  => StellarManager.Instance.SimulationSystem;
	protected StellarUISystem         uiSystem          => StellarManager.Instance.UISystem;
	protected StaltaRioudioSystem      audioSystem       => StellarManager.Instance.AudioSystem;
	protected StellarCameraSystem     cameraSystem      => StellarManager.Instance.CameraSystem;
	protected StellarDLCSystem        dlcSystem         => StellarManager.Instance.DLCSystem;
	protected StellarSceneLoadingSystem sceneLoadingSystem => StellarManager.Instance.SceneLoadingSystem;
	protected StellarFileLoadingSystem  fileLoadingSystem  => StellarManager.Instance.FileLoadingSystem;
	protected StellarGameModeSystem     gameModeSystem     => StellarManager.Instance.GameModeSystem;
	protected StellarGameTimeSystem     gameTimeSystem     => StellarManager.Instance.GameTimeSystem;

	/// <summary>
	/// Loaded by FileLoadingSystem during Initialization. It is not serialized, so it exists only
	/// at runtime.
	/// </summary>
	protected StellarData             stellarData       => StellarManager.Instance.Data;
}
