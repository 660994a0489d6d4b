// Stand-in for UnityEngine.Rendering.Universal (URP): the pipeline asset's settings, the per-camera data and the
// single-camera render request, kept as set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering.Universal
{
    public enum RenderPassEvent
    {
        BeforeRendering = 0,
        BeforeRenderingShadows = 50,
        AfterRenderingShadows = 100,
        BeforeRenderingPrePasses = 150,
        AfterRenderingPrePasses = 200,
        BeforeRenderingGbuffer = 210,
        AfterRenderingGbuffer = 220,
        BeforeRenderingDeferredLights = 230,
        AfterRenderingDeferredLights = 240,
        BeforeRenderingOpaques = 250,
        AfterRenderingOpaques = 300,
        BeforeRenderingSkybox = 350,
        AfterRenderingSkybox = 400,
        BeforeRenderingTransparents = 450,
        AfterRenderingTransparents = 500,
        BeforeRenderingPostProcessing = 550,
        AfterRenderingPostProcessing = 600,
        AfterRendering = 1000,
    }

    public enum CameraRenderType
    {
        Base,
        Overlay,
    }

    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public float renderScale { get; set; } = 1f;

        public int msaaSampleCount { get; set; } = 1;

        public bool supportsHDR { get; set; } = true;

        public float shadowDistance { get; set; } = 50f;

        public int shadowCascadeCount { get; set; } = 1;

        public bool supportsCameraDepthTexture { get; set; }

        public bool supportsCameraOpaqueTexture { get; set; }
    }

    public sealed class UniversalRenderPipeline : RenderPipeline
    {
        public static UniversalRenderPipelineAsset asset => GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset;

        /// <summary>A request to render one camera into a texture.</summary>
        public class SingleCameraRequest
        {
            public RenderTexture destination;
            public int mipLevel;
            public int slice;
        }
    }

    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public bool renderPostProcessing { get; set; }

        public bool requiresDepthTexture { get; set; }

        public bool requiresColorTexture { get; set; }

        public bool renderShadows { get; set; } = true;

        public CameraRenderType renderType { get; set; }

        public List<Camera> cameraStack { get; } = new List<Camera>();
    }

    public static class CameraExtensions
    {
        /// <summary>The camera's UniversalAdditionalCameraData, added when it has none (as URP does).</summary>
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera) =>
            camera.GetComponent<UniversalAdditionalCameraData>() ?? camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
    }
}
