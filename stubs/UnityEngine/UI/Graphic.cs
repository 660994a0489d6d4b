// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Image and RawImage: they keep what is set; colour and alpha
// cross-fades run on the CanvasRenderer in the frame loop; nothing is drawn.
using System;
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        [SerializeField]
        private bool m_RaycastTarget = true;

        [SerializeField]
        protected Material m_Material;

        private CanvasRenderer canvasRendererValue;

        [NonSerialized]
        private Coroutine fade;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual bool raycastTarget
        {
            get => m_RaycastTarget;
            set => m_RaycastTarget = value;
        }

        public virtual Material material
        {
            get => m_Material;
            set => m_Material = value;
        }

        public RectTransform rectTransform => transform as RectTransform;

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (canvasRendererValue == null)
                {
                    canvasRendererValue = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
                }
                return canvasRendererValue;
            }
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);

        /// <summary>Fades the renderer's colour (not <see cref="color"/>) to the target over the duration.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha)
            {
                return;
            }
            Color from = canvasRenderer.GetColor();
            Color to = new Color(useRGB ? targetColor.r : from.r, useRGB ? targetColor.g : from.g, useRGB ? targetColor.b : from.b, useAlpha ? targetColor.a : from.a);
            if (fade != null)
            {
                StopCoroutine(fade);
                fade = null;
            }
            if (duration <= 0f || !isActiveAndEnabled)
            {
                canvasRenderer.SetColor(to);
                return;
            }
            fade = StartCoroutine(Fade(from, to, duration, ignoreTimeScale));
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);

        private IEnumerator Fade(Color from, Color to, float duration, bool ignoreTimeScale)
        {
            for (float elapsed = 0f; elapsed < duration;)
            {
                yield return null;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetColor(Color.Lerp(from, to, elapsed / duration));
            }
            fade = null;
        }

        protected override void OnDisable()
        {
            if (fade != null)
            {
                StopCoroutine(fade);
                fade = null;
            }
            base.OnDisable();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField]
        private bool m_Maskable = true;

        public bool maskable
        {
            get => m_Maskable;
            set => m_Maskable = value;
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        [SerializeField]
        private Sprite m_Sprite;

        private Sprite overrideSpriteValue;

        [SerializeField]
        private Type m_Type;

        [SerializeField]
        private bool m_PreserveAspect;

        [SerializeField]
        private FillMethod m_FillMethod = FillMethod.Radial360;

        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        /// <summary>The sprite shown instead of <see cref="sprite"/> while set (reading it gives the shown sprite).</summary>
        public Sprite overrideSprite
        {
            get => overrideSpriteValue != null ? overrideSpriteValue : m_Sprite;
            set => overrideSpriteValue = value;
        }

        public Type type
        {
            get => m_Type;
            set => m_Type = value;
        }

        public bool preserveAspect
        {
            get => m_PreserveAspect;
            set => m_PreserveAspect = value;
        }

        public FillMethod fillMethod
        {
            get => m_FillMethod;
            set => m_FillMethod = value;
        }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        [SerializeField]
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get => m_Texture;
            set => m_Texture = value;
        }

        public Rect uvRect
        {
            get => m_UVRect;
            set => m_UVRect = value;
        }
    }
}
