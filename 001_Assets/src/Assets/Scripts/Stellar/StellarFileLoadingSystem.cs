using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

    /// <summary>
    /// Loads and instantiates the game's addressable assets, and releases them when a scene transition asks for it.
    /// </summary>
    public class StellarFileLoadingSystem : StellarMonoBehaviour
    {
        public delegate void OnSpriteLoadedWithPath(Sprite sprite, string path);

        #region EVENT LISTENERS

        public static OnSpriteLoadedWithPath SpriteLoadedWithPath;

        #endregion

        /// <summary>
        /// Addressable key of the StellarData asset.
        /// </summary>
        public string StellarDataKey = "Assets/Data/StellarData.asset";

        private readonly List<AsyncOperationHandle> trackedHandles = new List<AsyncOperationHandle>();

        public StellarData LoadStellarData()
        {
            return Addressables.LoadAssetAsync<StellarData>(StellarDataKey).WaitForCompletion();
        }

        /// <summary>
        /// Instantiates a prefab. A tracked instance is released by ReleaseAllAssets; the others by ReleaseGameObject.
        /// </summary>
        public AsyncOperationHandle InstantiateGameObject(AssetReference asset, Transform parent, bool instantiateInWorldSpace = false, bool track = true)
        {
            AsyncOperationHandle handle = Addressables.InstantiateAsync(asset, parent, instantiateInWorldSpace, true);
            if (track)
            {
                trackedHandles.Add(handle);
            }

            return handle;
        }

        public AsyncOperationHandle InstantiateGameObject(AssetReference asset, bool track)
        {
            return InstantiateGameObject(asset, null, false, track);
        }

        public void ReleaseGameObject(GameObject gameObject)
        {
            if (gameObject != null && !Addressables.ReleaseInstance(gameObject))
            {
                Destroy(gameObject);
            }
        }

        public AsyncOperationHandle LoadSprite(AssetReference sprite)
        {
            AsyncOperationHandle handle = Addressables.LoadAssetAsync<Sprite>(sprite);
            trackedHandles.Add(handle);
            return handle;
        }

        public AsyncOperationHandle LoadSprite(string path)
        {
            AsyncOperationHandle<Sprite> handle = Addressables.LoadAssetAsync<Sprite>(path);
            handle.Completed += (result) => SpriteLoadedWithPath?.Invoke(result.Result, path);
            trackedHandles.Add(handle);
            return handle;
        }

        public void ReleaseAllAssets()
        {
            foreach (AsyncOperationHandle handle in trackedHandles)
            {
                if (handle.IsValid())
                {
                    Addressables.Release(handle);
                }
            }

            trackedHandles.Clear();
        }
    }
