// Stand-in for UnityEngine.AddressableAssets.AssetReference and its typed kinds: a serialized GUID whose RuntimeKey
// the host registers with EngineHost like any other key; loads and instantiates go through Addressables.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference : IKeyEvaluator
    {
        [SerializeField]
        private string m_AssetGUID = "";

        [SerializeField]
        private string m_SubObjectName;

        // A class reference, so that Instantiate does not copy the runtime handle (structs are always copied).
        [NonSerialized]
        private ResourceOperation operation;

        private AsyncOperationHandle m_Operation
        {
            get => new AsyncOperationHandle(operation);
            set => operation = value.op;
        }

        public AssetReference()
        {
        }

        public AssetReference(string guid)
        {
            m_AssetGUID = guid ?? "";
        }

        public virtual string AssetGUID => m_AssetGUID;

        public virtual string SubObjectName
        {
            get => m_SubObjectName;
            set => m_SubObjectName = value;
        }

        public virtual object RuntimeKey => string.IsNullOrEmpty(m_SubObjectName) ? m_AssetGUID : m_AssetGUID + "[" + m_SubObjectName + "]";

        /// <summary>True when a GUID is set (an unassigned reference has none).</summary>
        public virtual bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(m_AssetGUID);

        public AsyncOperationHandle OperationHandle => m_Operation;

        public bool IsValid() => m_Operation.IsValid();

        public bool IsDone => m_Operation.IsDone;

        public virtual Object Asset => m_Operation.IsValid() ? m_Operation.Result as Object : null;

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            if (m_Operation.IsValid())
            {
                Debug.LogError("Attempting to load AssetReference that has already been loaded. Handle is exposed through getter OperationHandle");
                return m_Operation.Convert<TObject>();
            }
            AsyncOperationHandle<TObject> handle = Addressables.LoadAssetAsync<TObject>(RuntimeKey);
            m_Operation = handle;
            return handle;
        }

        public virtual AsyncOperationHandle<SceneInstance> LoadSceneAsync(LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            AsyncOperationHandle<SceneInstance> handle = Addressables.LoadSceneAsync(RuntimeKey, loadMode, activateOnLoad, priority);
            m_Operation = handle;
            return handle;
        }

        public virtual AsyncOperationHandle<SceneInstance> UnLoadScene()
        {
            AsyncOperationHandle<SceneInstance> handle = Addressables.UnloadSceneAsync(m_Operation);
            m_Operation = default;
            return handle;
        }

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null) =>
            Addressables.InstantiateAsync(RuntimeKey, position, rotation, parent, true);

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false) =>
            Addressables.InstantiateAsync(RuntimeKey, parent, instantiateInWorldSpace, true);

        public virtual void ReleaseAsset()
        {
            if (!m_Operation.IsValid())
            {
                Debug.LogWarning("Cannot release a null or unloaded asset.");
                return;
            }
            Addressables.Release(m_Operation);
            m_Operation = default;
        }

        public virtual void ReleaseInstance(GameObject obj) => Addressables.ReleaseInstance(obj);

        public virtual bool ValidateAsset(Object obj) => true;

        public virtual bool ValidateAsset(string path) => true;

        public override string ToString() => "[" + m_AssetGUID + "]";
    }

    [Serializable]
    public class AssetReferenceT<TObject> : AssetReference where TObject : Object
    {
        public AssetReferenceT(string guid) : base(guid)
        {
        }

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync() => LoadAssetAsync<TObject>();

        public override bool ValidateAsset(Object obj) => obj is TObject;
    }

    [Serializable]
    public class AssetReferenceGameObject : AssetReferenceT<GameObject>
    {
        public AssetReferenceGameObject(string guid) : base(guid)
        {
        }
    }

    [Serializable]
    public class AssetReferenceSprite : AssetReferenceT<Sprite>
    {
        public AssetReferenceSprite(string guid) : base(guid)
        {
        }
    }
}
