// Stand-in for Addressables' AssetReference, borrowed until the unity-modules branch brings the real stand-in.
namespace UnityEngine.AddressableAssets
{
    public class AssetReference
    {
        public AssetReference(string guid)
        {
            AssetGUID = guid;
        }

        public virtual string AssetGUID { get; }

        public virtual bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(AssetGUID);

        public override string ToString() => "[" + AssetGUID + "]";
    }
}
