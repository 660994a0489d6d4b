// Stand-in for UnityEngine.AddressableAssets.Addressables: assets, prefabs and scenes by key, loaded through what the
// host registered with EngineHost (RegisterAsset/RegisterScene); operations complete when the next frame starts.
// A key that nothing answers to fails the operation (Status Failed) and logs the error, as Addressables does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    /// <summary>Something that stands for a key (an AssetReference stands for its GUID).</summary>
    public interface IKeyEvaluator
    {
        object RuntimeKey { get; }

        bool RuntimeKeyIsValid();
    }

    public enum MergeMode
    {
        None = 0,
        UseFirst = 0,
        Union,
        Intersection,
    }

    public static class Addressables
    {
        private static readonly HashSet<GameObject> instances = new HashSet<GameObject>();

        static Addressables()
        {
            EngineHost.Resetting += instances.Clear;
        }

        public static AsyncOperationHandle<IResourceLocator> InitializeAsync() => InitializeAsync(true);

        public static AsyncOperationHandle<IResourceLocator> InitializeAsync(bool autoReleaseHandle) =>
            new AsyncOperationHandle<IResourceLocator>(new ResourceOperation("InitializationOperation", () => new HostResourceLocator()));

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) =>
            new AsyncOperationHandle<TObject>(new ResourceOperation(KeyName(key), () => Load<TObject>(key)));

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback) =>
            LoadAssetsAsync(key is IEnumerable keys && !(key is string) ? keys : new[] { key }, callback, MergeMode.Union);

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IEnumerable keys, Action<TObject> callback, MergeMode mode) =>
            new AsyncOperationHandle<IList<TObject>>(new ResourceOperation("LoadAssets", () =>
            {
                List<TObject> results = new List<TObject>();
                foreach (object key in keys)
                {
                    TObject asset = Load<TObject>(key);
                    results.Add(asset);
                    callback?.Invoke(asset);
                }
                return (IList<TObject>)results;
            }));

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true) =>
            InstantiateAsync(key, new InstantiationParameters(parent, instantiateInWorldSpace), trackHandle);

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null, bool trackHandle = true) =>
            InstantiateAsync(key, new InstantiationParameters(position, rotation, parent), trackHandle);

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, InstantiationParameters instantiateParameters, bool trackHandle = true) =>
            new AsyncOperationHandle<GameObject>(new ResourceOperation(KeyName(key), () =>
            {
                GameObject instance = instantiateParameters.Instantiate(Load<GameObject>(key));
                instances.Add(instance);
                return instance;
            }));

        /// <summary>Destroys an instance that InstantiateAsync made; false (and nothing destroyed) for any other object.</summary>
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance == null || !instances.Remove(instance))
            {
                return false;
            }
            Object.Destroy(instance);
            return true;
        }

        public static bool ReleaseInstance(AsyncOperationHandle handle)
        {
            Release(handle);
            return ReleaseInstance(handle.Result as GameObject);
        }

        public static bool ReleaseInstance(AsyncOperationHandle<GameObject> handle) => ReleaseInstance((AsyncOperationHandle)handle);

        public static void Release<TObject>(TObject obj)
        {
            if (obj is GameObject go)
            {
                ReleaseInstance(go);
            }
        }

        public static void Release(AsyncOperationHandle handle)
        {
            if (handle.op != null)
            {
                handle.op.Released = true;
            }
        }

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => Release((AsyncOperationHandle)handle);

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100) =>
            LoadSceneAsync(key, new LoadSceneParameters(loadMode), activateOnLoad, priority);

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneParameters loadSceneParameters, bool activateOnLoad = true, int priority = 100) =>
            new AsyncOperationHandle<SceneInstance>(new ResourceOperation(KeyName(key), () =>
            {
                string name = ResolveKey(key);
                if (!EngineHost.HasScene(name))
                {
                    throw new InvalidKeyException(key, typeof(SceneInstance));
                }
                SceneInstance instance = new SceneInstance(name, loadSceneParameters.loadSceneMode == LoadSceneMode.Additive);
                if (activateOnLoad)
                {
                    instance.Activate();
                }
                return instance;
            }));

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(SceneInstance scene, bool autoReleaseHandle = true) =>
            new AsyncOperationHandle<SceneInstance>(new ResourceOperation("UnloadScene", () =>
            {
                if (scene.Scene.IsValid() && scene.Scene.isLoaded)
                {
                    EngineHost.UnloadScene(scene.Scene);
                }
                return scene;
            }));

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle handle, bool autoReleaseHandle = true) =>
            UnloadSceneAsync(handle.Result is SceneInstance s ? s : default, autoReleaseHandle);

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle<SceneInstance> handle, bool autoReleaseHandle = true) =>
            UnloadSceneAsync(handle.Result, autoReleaseHandle);

        internal static string ResolveKey(object key) => (key is IKeyEvaluator evaluator ? evaluator.RuntimeKey : key)?.ToString();

        private static string KeyName(object key) => key is IKeyEvaluator evaluator ? evaluator.RuntimeKey?.ToString() : key?.ToString();

        /// <summary>The asset registered under the key, as TObject (a prefab's component when TObject is one).</summary>
        private static TObject Load<TObject>(object key)
        {
            object asset = EngineHost.LoadAsset(ResolveKey(key));
            if (asset is TObject t)
            {
                return t;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(TObject)) && go.GetComponent(typeof(TObject)) is TObject c)
            {
                return c;
            }
            throw new InvalidKeyException(KeyName(key), typeof(TObject));
        }

        private sealed class HostResourceLocator : IResourceLocator
        {
            public string LocatorId => "AddressablesMainContentCatalog";

            public IEnumerable<object> Keys => EngineHost.AssetKeys.Cast<object>().ToList();
        }
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator
    {
        string LocatorId { get; }

        IEnumerable<object> Keys { get; }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct InstantiationParameters
    {
        public InstantiationParameters(Transform parent, bool instantiateInWorldSpace)
        {
            Parent = parent;
            InstantiateInWorldPosition = instantiateInWorldSpace;
            SetPositionRotation = false;
            Position = Vector3.zero;
            Rotation = Quaternion.identity;
        }

        public InstantiationParameters(Vector3 position, Quaternion rotation, Transform parent)
        {
            Parent = parent;
            InstantiateInWorldPosition = false;
            SetPositionRotation = true;
            Position = position;
            Rotation = rotation;
        }

        public Transform Parent { get; set; }

        public Vector3 Position { get; set; }

        public Quaternion Rotation { get; set; }

        public bool InstantiateInWorldPosition { get; set; }

        public bool SetPositionRotation { get; set; }

        public TObject Instantiate<TObject>(TObject source) where TObject : Object =>
            SetPositionRotation
                ? Object.Instantiate(source, Position, Rotation, Parent)
                : Object.Instantiate(source, Parent, InstantiateInWorldPosition);
    }

    /// <summary>A scene that Addressables loaded; with activateOnLoad false it is built by ActivateAsync.</summary>
    public struct SceneInstance
    {
        private readonly SceneState state;

        internal SceneInstance(string name, bool additive)
        {
            state = new SceneState { name = name, additive = additive };
        }

        public Scene Scene => state?.scene ?? default;

        /// <summary>Builds the scene when the next frame starts (at once if it already is).</summary>
        public AsyncOperation ActivateAsync()
        {
            AsyncOperation operation = new AsyncOperation();
            SceneInstance self = this;
            if (state == null || state.scene.IsValid())
            {
                operation.Complete();
                return operation;
            }
            new ResourceOperation("ActivateScene", () =>
            {
                self.Activate();
                operation.Complete();
                return null;
            });
            return operation;
        }

        internal void Activate()
        {
            if (state != null && !state.scene.IsValid())
            {
                state.scene = EngineHost.LoadScene(state.name, state.additive);
            }
        }

        public override int GetHashCode() => Scene.GetHashCode();

        public override bool Equals(object obj) => obj is SceneInstance other && other.state == state;

        private sealed class SceneState
        {
            internal string name;
            internal bool additive;
            internal Scene scene;
        }
    }
}
