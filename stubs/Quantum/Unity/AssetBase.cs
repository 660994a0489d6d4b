// Stand-in for Quantum's Unity asset wrappers and database: AssetBase (a ScriptableObject holding an AssetObject),
// UnityDB (finds wrappers and assets among those registered by the host or a test, or loaded through EngineHost by
// path) and the wrappers of the SDK's own assets.
using System.Collections.Generic;
using Photon.Deterministic;
using UnityEngine;

namespace Quantum
{
    /// <summary>A ScriptableObject that holds one simulation asset (AssetObject).</summary>
    public abstract class AssetBase : ScriptableObject
    {
        public abstract AssetObject AssetObject { get; }

        /// <summary>Name of the field that holds the asset object.</summary>
        public virtual string AssetObjectPropertyPath => "Settings";

        /// <summary>Unity calls this when the asset is made in the editor; the wrappers create their settings here.</summary>
        public virtual void Reset()
        {
            AssetObject asset = AssetObject;
            if (asset != null && string.IsNullOrEmpty(asset.Path) && !string.IsNullOrEmpty(name))
            {
                asset.Path = name;
            }
        }

        /// <summary>Called when UnityDB registers the wrapper.</summary>
        public virtual void Loaded()
        {
        }

        public virtual void PrepareAsset()
        {
        }
    }

    /// <summary>The wrapper of a Map.</summary>
    public class MapAsset : AssetBase
    {
        public Map Settings;

        public override AssetObject AssetObject => Settings;

        public override void Reset()
        {
            if (Settings == null)
            {
                Settings = new Map();
            }
            base.Reset();
        }
    }

    /// <summary>The wrapper of the session config of a game.</summary>
    public class DeterministicSessionConfigAsset : ScriptableObject
    {
        public DeterministicSessionConfig Config = new DeterministicSessionConfig();
    }

    /// <summary>The asset database of the Unity side. Assets get in by Register (host or test), or by path through
    /// EngineHost: a path that nothing registered is loaded with EngineHost.LoadAsset and, if it is a wrapper, registered.</summary>
    public static class UnityDB
    {
        private static readonly List<AssetBase> wrappers = new List<AssetBase>();
        private static ResourceManagerStatic resourceManager;

        public static ResourceManagerStatic DefaultResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManagerStatic { MissingPathResolver = LoadFromHost };
                }
                return resourceManager;
            }
        }

        public static IEnumerable<AssetResource> AssetResources => DefaultResourceManager.AssetResources;

        /// <summary>Registers a wrapper and its asset (a guid is given to an asset that has none; the path defaults to the
        /// wrapper's name).</summary>
        public static AssetBase Register(AssetBase wrapper)
        {
            if (wrapper == null)
            {
                return null;
            }
            AssetObject asset = wrapper.AssetObject;
            if (asset != null && string.IsNullOrEmpty(asset.Path) && !string.IsNullOrEmpty(wrapper.name))
            {
                asset.Path = wrapper.name;
            }
            if (!wrappers.Contains(wrapper))
            {
                wrappers.Add(wrapper);
            }
            if (asset != null)
            {
                DefaultResourceManager.Register(asset, () => wrapper.AssetObject);
            }
            wrapper.Loaded();
            return wrapper;
        }

        /// <summary>Registers an asset that has no wrapper.</summary>
        public static T Register<T>(T asset) where T : AssetObject
        {
            DefaultResourceManager.Register(asset);
            return asset;
        }

        public static IReadOnlyList<AssetBase> Wrappers => wrappers;

        /// <summary>The wrapper of a simulation asset: the one that holds it, else the one of the same guid.</summary>
        public static T FindAsset<T>(AssetObject asset) where T : AssetBase
        {
            if (asset == null)
            {
                return null;
            }
            foreach (AssetBase wrapper in wrappers)
            {
                if (wrapper && ReferenceEquals(wrapper.AssetObject, asset) && wrapper is T found)
                {
                    return found;
                }
            }
            return asset.Guid.IsValid ? FindAssetWrapper<T>(asset.Guid) : null;
        }

        public static T FindAssetWrapper<T>(AssetGuid guid) where T : AssetBase
        {
            foreach (AssetBase wrapper in wrappers)
            {
                if (wrapper && wrapper.AssetObject != null && wrapper.AssetObject.Guid == guid && wrapper is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static T FindAsset<T>(AssetGuid guid) where T : AssetObject => DefaultResourceManager.GetAsset(guid) as T;

        public static T FindAsset<T>(string path) where T : AssetObject => DefaultResourceManager.GetAsset(path) as T;

        public static T GetGlobalAsset<T>(AssetGuid guid) where T : AssetObject => FindAsset<T>(guid);

        private static AssetObject LoadFromHost(string path)
        {
            if (!EngineHost.HasAsset(path))
            {
                return null;
            }
            object loaded = EngineHost.LoadAsset(path);
            if (loaded is AssetBase wrapper)
            {
                if (wrapper.AssetObject != null && string.IsNullOrEmpty(wrapper.AssetObject.Path))
                {
                    wrapper.AssetObject.Path = path;
                }
                Register(wrapper);
                return wrapper.AssetObject;
            }
            return loaded as AssetObject;
        }

        /// <summary>Forgets every wrapper and asset (EngineHost.Reset calls it).</summary>
        public static void Clear()
        {
            wrappers.Clear();
            resourceManager?.Clear();
        }
    }
}
