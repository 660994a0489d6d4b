/*
 * Turns scene fog off only while the assigned Camera renders under a scriptable render pipeline,
 * and restores the previous fog setting when that camera's rendering ends.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class UIRenderCamera : MonoBehaviour
{
    public Camera Camera;

	private bool fogState;

	private void OnEnable()
	{
		RenderPipelineManager.beginCameraRendering += BeginRender;
		RenderPipelineManager.endCameraRendering += EndRender;
	}

	private void OnDisable()
	{
		RenderPipelineManager.beginCameraRendering -= BeginRender;
		RenderPipelineManager.endCameraRendering -= EndRender;
	}

	private void BeginRender(ScriptableRenderContext context, Camera camera) {
		if (camera == Camera) {
			// Saved on each render so the restore returns whatever fog state was set before.
			fogState = RenderSettings.fog;
			RenderSettings.fog = false;
		}
	}

	private void EndRender(ScriptableRenderContext context, Camera camera) {
		if (camera == Camera) {
			RenderSettings.fog = fogState;
		}
	}
}
