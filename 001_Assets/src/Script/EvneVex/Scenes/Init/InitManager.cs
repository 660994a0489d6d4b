/*
 * Boots the game by waiting for four independent signals: Stellar initialized, save data ready,
 * the GameManager prefab instantiated through Addressables, and the launch preloader finished.
 * Each handler sets its flag and calls CheckInitReady, so the order of arrival does not matter,
 * and the main menu loads only once all four are set.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class InitManager : SRMonoBehaviour
{
	public LaunchPreloader LaunchPreloader;

	[HideInInspector]
	public string PS5LaunchSessionID;

	[HideInInspector]
	public string PS4LaunchSessionID;

	private bool gameManagerReady;

	private bool launchPreloaderReady;

	private bool stellarReady;

	private bool saveDataReady;

	private void Start()
	{
		StellarManager.StellarInitialized += StellarInitialized;
		SaveManager.SaveDataReady += SaveDataReady;
		Addressables.InstantiateAsync("Assets/Prefabs/Managers/GameManager.prefab", Vector3.zero, Quaternion.identity).Completed += GameManagerLoaded;
		LaunchPreloader.Preload();
	}

	private void StellarInitialized()
	{
		StellarManager.StellarInitialized -= StellarInitialized;
		stellarReady = true;
		CheckInitReady();
	}

	private void SaveDataReady()
	{
		SaveManager.SaveDataReady -= SaveDataReady;
		saveDataReady = true;
		CheckInitReady();
	}

	private void GameManagerLoaded(AsyncOperationHandle<GameObject> operation)
	{
		operation.Result.name = "GameManager";
		gameManagerReady = true;
		CheckInitReady();
	}

	/// <summary>
	/// This is public because the launch preloader's completion is reported from outside this
	/// class.
	/// </summary>
	public void LaunchPreloaderReady()
	{
		launchPreloaderReady = true;
		CheckInitReady();
	}

	private void CheckInitReady()
	{
		if (gameManagerReady && launchPreloaderReady && stellarReady && saveDataReady)
		{
			stellarSimulationSystem.QuantumCoreFilesPreloaded = true;
			GameManager.Instance.LaunchAssetsPreloaded = true;
			// A context set earlier, such as PlatformInvitation, is kept instead of being replaced
			// by GameLaunch.
			if (this.dataManager.TransitionContext == TransitionContext.None)
			{
				this.dataManager.TransitionContext = TransitionContext.GameLaunch;
			}
			sceneLoader.LoadScreenScene("MainMenu");
		}
	}
}
