// Stand-in for UnityEngine.Rendering: value holders (Volume, VolumeProfile, VolumeComponent, VolumeParameter,
// GraphicsSettings, RenderPipelineAsset) and the render pipeline's camera events. Nothing is drawn; a render request
// or a camera's frame only raises RenderPipelineManager's begin/end events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }

    public enum CompareFunction
    {
        Disabled,
        Never,
        Less,
        Equal,
        LessEqual,
        Greater,
        NotEqual,
        GreaterEqual,
        Always,
    }

    public enum BlendMode
    {
        Zero,
        One,
        DstColor,
        SrcColor,
        OneMinusDstColor,
        SrcAlpha,
        OneMinusSrcColor,
        DstAlpha,
        OneMinusDstAlpha,
        SrcAlphaSaturate,
        OneMinusSrcAlpha,
    }

    /// <summary>The context a render pipeline renders in; carries nothing here.</summary>
    public struct ScriptableRenderContext
    {
    }

    public abstract class RenderPipelineAsset : ScriptableObject
    {
    }

    public abstract class RenderPipeline
    {
        /// <summary>Render requests of any kind are accepted (and draw nothing).</summary>
        public static bool SupportsRenderRequest<RequestData>(Camera camera, RequestData data) => camera != null && data != null;

        /// <summary>Renders the camera once: it counts a render, and RenderPipelineManager's begin/end camera events are raised for it.</summary>
        public static void SubmitRenderRequest<RequestData>(Camera camera, RequestData data)
        {
            camera.Render();
            RenderPipelineManager.RenderCamera(camera);
        }
    }

    public static class GraphicsSettings
    {
        private static RenderPipelineAsset pipeline;

        static GraphicsSettings()
        {
            EngineHost.Resetting += () => pipeline = null;
        }

        /// <summary>The project's pipeline asset: a Universal one unless the host sets another.</summary>
        public static RenderPipelineAsset defaultRenderPipeline
        {
            get => pipeline ?? (pipeline = ScriptableObject.CreateInstance<Universal.UniversalRenderPipelineAsset>());
            set => pipeline = value;
        }

        public static RenderPipelineAsset currentRenderPipeline => defaultRenderPipeline;

        public static RenderPipelineAsset renderPipelineAsset
        {
            get => defaultRenderPipeline;
            set => defaultRenderPipeline = value;
        }
    }

    /// <summary>Raises the pipeline's events: each frame for every enabled camera (when someone listens) and for render requests.</summary>
    public static class RenderPipelineManager
    {
        private static Action<ScriptableRenderContext, Camera> beginCamera;
        private static Action<ScriptableRenderContext, Camera> endCamera;

        static RenderPipelineManager()
        {
            EngineHost.FrameEnded += RenderFrame;
        }

        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering
        {
            add => beginCamera += value;
            remove => beginCamera -= value;
        }

        public static event Action<ScriptableRenderContext, Camera> endCameraRendering
        {
            add => endCamera += value;
            remove => endCamera -= value;
        }

        public static event Action<ScriptableRenderContext, List<Camera>> beginContextRendering;

        public static event Action<ScriptableRenderContext, List<Camera>> endContextRendering;

        public static RenderPipeline currentPipeline => null;

        internal static void RenderCamera(Camera camera)
        {
            beginCamera?.Invoke(default, camera);
            endCamera?.Invoke(default, camera);
        }

        private static void RenderFrame()
        {
            if (beginCamera == null && endCamera == null && beginContextRendering == null && endContextRendering == null)
            {
                return;
            }
            List<Camera> cameras = EngineHost.LiveGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
            beginContextRendering?.Invoke(default, cameras);
            foreach (Camera camera in cameras)
            {
                RenderCamera(camera);
            }
            endContextRendering?.Invoke(default, cameras);
        }
    }

    public abstract class VolumeParameter
    {
        public bool overrideState { get; set; }

        public abstract object BoxedValue { get; }
    }

    [Serializable]
    public class VolumeParameter<T> : VolumeParameter
    {
        [SerializeField]
        protected T m_Value;

        public VolumeParameter(T value = default, bool overrideState = false)
        {
            m_Value = value;
            this.overrideState = overrideState;
        }

        public virtual T value
        {
            get => m_Value;
            set => m_Value = value;
        }

        public override object BoxedValue => m_Value;

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }

        public static implicit operator T(VolumeParameter<T> prop) => prop.m_Value;
    }

    [Serializable]
    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;

        public IEnumerable<VolumeParameter> parameters => GetType().GetFields().Where(f => typeof(VolumeParameter).IsAssignableFrom(f.FieldType)).Select(f => (VolumeParameter)f.GetValue(this));

        public void SetAllOverridesTo(bool state)
        {
            foreach (VolumeParameter p in parameters)
            {
                if (p != null)
                {
                    p.overrideState = state;
                }
            }
        }
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            if (Has<T>())
            {
                throw new InvalidOperationException("Component already exists in the volume");
            }
            T component = CreateInstance<T>();
            component.SetAllOverridesTo(overrides);
            components.Add(component);
            return component;
        }

        public bool Has<T>() where T : VolumeComponent => components.Any(c => c is T);

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        public void Remove<T>() where T : VolumeComponent => components.RemoveAll(c => c is T);
    }

    public class Volume : MonoBehaviour
    {
        public bool isGlobal = true;

        public float priority;

        public float blendDistance;

        public float weight = 1f;

        public VolumeProfile sharedProfile;

        [NonSerialized]
        private VolumeProfile instanceProfile;

        /// <summary>The volume's own copy of the shared profile, made on first use.</summary>
        public VolumeProfile profile
        {
            get
            {
                if (instanceProfile == null)
                {
                    instanceProfile = sharedProfile != null ? Instantiate(sharedProfile) : CreateInstance();
                    instanceProfile.name = sharedProfile != null ? sharedProfile.name : "New Volume Profile";
                }
                return instanceProfile;
            }
            set => instanceProfile = value;
        }

        public bool HasInstantiatedProfile() => instanceProfile != null;

        private static VolumeProfile CreateInstance() => ScriptableObject.CreateInstance<VolumeProfile>();
    }
}
