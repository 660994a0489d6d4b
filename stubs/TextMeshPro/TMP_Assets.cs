// Stand-in for TMPro's assets: TMP_FontAsset (its material and atlas; dynamic data that can be cleared) and TMP_SpriteAsset.
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Asset : ScriptableObject
    {
        public Material material;
    }

    public class TMP_FontAsset : TMP_Asset
    {
        [SerializeField]
        private Texture2D m_AtlasTexture;

        public Texture2D atlasTexture
        {
            get => m_AtlasTexture;
            set => m_AtlasTexture = value;
        }

        /// <summary>Forgets the glyphs added at run time; nothing is kept here, so there is nothing to clear.</summary>
        public void ClearFontAssetData(bool setAtlasSizeToZero = false)
        {
        }
    }
}
