using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Loads the assets that every match needs before it starts.
/// </summary>
public class MatchPreloader : MonoBehaviour
{
	public delegate void OnMatchPreloaded();

	public OnMatchPreloaded MatchPreloaded;

	public List<AssetReference> MatchAssets = new List<AssetReference>();

	public void PreloadMatch()
	{
		if (MatchAssets.Count == 0)
		{
			MatchPreloaded?.Invoke();
			return;
		}

		Addressables.LoadAssetsAsync<Object>(MatchAssets, null, MergeMode.Union).Completed += (handle) => MatchPreloaded?.Invoke();
	}
}
