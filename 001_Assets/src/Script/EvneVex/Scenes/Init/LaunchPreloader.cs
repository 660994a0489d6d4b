using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Loads the assets that the game needs from its launch, then tells the InitManager.
/// </summary>
public class LaunchPreloader : MonoBehaviour
{
	public InitManager InitManager;

	public List<AssetReference> LaunchAssets = new List<AssetReference>();

	public void Preload()
	{
		if (LaunchAssets.Count == 0)
		{
			InitManager.LaunchPreloaderReady();
			return;
		}

		Addressables.LoadAssetsAsync<Object>(LaunchAssets, null, MergeMode.Union).Completed += (handle) => InitManager.LaunchPreloaderReady();
	}
}
