/*
 * Renders a camera into a render texture at a capped rate instead of every frame. Awake disables
 * the camera so it does not render on its own, turns off HDR, post-processing, shadows and extra
 * textures, and builds a single-camera render request. Start picks the frame rate for the
 * platform. While the component is enabled, a coroutine submits that request at the end of a frame
 * once the next render time has passed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class BlastzoneExplosionCameraUpdater : SRMonoBehaviour
{
    public Camera TargetCamera;
    public RenderTexture OutputTexture;

    [Range(1, 60)]
    public int RenderFrameRate;
    
    [Range(1, 60)]
    public int RenderFrameRateSwitch;

    private UniversalRenderPipeline.SingleCameraRequest renderRequest;
    private Coroutine renderCoroutine;
    private float renderInterval;
    private float nextRenderTime;
    
    private void Awake()
    {
        if (TargetCamera != null)
        {
            TargetCamera.enabled = false;
            TargetCamera.allowHDR = false;
            TargetCamera.useOcclusionCulling = false;
            TargetCamera.clearFlags = CameraClearFlags.SolidColor;
            // Clearing to a transparent color leaves pixels with no geometry at zero alpha.
            TargetCamera.backgroundColor = new Color(0, 0, 0, 0);

            UniversalAdditionalCameraData data = TargetCamera.GetUniversalAdditionalCameraData();
            data.renderPostProcessing = false;
            data.requiresDepthTexture = false;
            data.requiresColorTexture = false;
            data.renderShadows = false;
        }

        renderRequest = new UniversalRenderPipeline.SingleCameraRequest();
        // The destination is also set again before each submit, so a texture assigned to
        // OutputTexture later is still used.
        renderRequest.destination = OutputTexture;
    }
    
    private void Start()
    {
        int framerate = RenderFrameRate;
        // Only Switch uses the separate rate; Switch2 uses RenderFrameRate. A rate of 20 gives an
        // interval of 0.05 s.
        if(stellarPlatformSystem.Platform == GamePlatform.Switch)
            framerate = RenderFrameRateSwitch;
            
        renderInterval = 1f / framerate;
    }

    /// <summary>
    /// Clears the camera's target texture so earlier content does not show, and restores the
    /// previously active render texture afterwards.
    /// </summary>
    private void OnEnable()
    {
        if (TargetCamera != null && TargetCamera.targetTexture != null)
        {
            var previous = RenderTexture.active;
            RenderTexture.active = TargetCamera.targetTexture;
            GL.Clear(true, true, Color.clear);
            RenderTexture.active = previous;
        }

        renderCoroutine = StartCoroutine(RenderAtFixedRate());
    }

    private void OnDisable()
    {
        if (renderCoroutine != null)
        {
            StopCoroutine(renderCoroutine);
            renderCoroutine = null;
        }
    }

    /// <summary>
    /// Uses unscaled time, so a zero timeScale does not stop renders. Each render moves
    /// nextRenderTime forward by one interval to keep a steady cadence. If the schedule falls
    /// behind, it restarts from now instead of rendering every frame to catch up; for example, with
    /// interval 0.05, next 1.00 and now 1.20, 1.05 is below 1.20, so next becomes 1.25.
    /// </summary>
    private IEnumerator RenderAtFixedRate()
    {
        nextRenderTime = Time.unscaledTime;

        while (true)
        {
            // Waiting for the end of the frame submits the request after the frame's normal
            // rendering.
            yield return new WaitForEndOfFrame();

            if (TargetCamera == null) continue;

            float now = Time.unscaledTime;
            if (now < nextRenderTime) continue;

            if (RenderPipeline.SupportsRenderRequest(TargetCamera, renderRequest))
            {
                renderRequest.destination = OutputTexture;
                RenderPipeline.SubmitRenderRequest(TargetCamera, renderRequest);
            }

            // The schedule advances even when the request is unsupported, so the support check
            // repeats at the same rate.
            nextRenderTime += renderInterval;

            if (nextRenderTime < now)
                nextRenderTime = now + renderInterval;
        }
    }
}
