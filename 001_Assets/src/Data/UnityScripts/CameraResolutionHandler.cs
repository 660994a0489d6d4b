/*
 * Fits the attached camera's viewport to a centered 16:9 area, recomputed only on resize, and
 * outside the editor clears the full screen to black before culling so the bars are black.
 */
using UnityEngine;

public class CameraResolutionHandler : MonoBehaviour
{
    private int screenSizeX;
    private int screenSizeY;

    private void Start()
    {
        RescaleCamera();
    }

    void Update()
    {
        RescaleCamera();
    }

    /// <summary>
    /// Rescale 16x9 aspect ratio to support all aspect ration using the black background camera
    /// </summary>
    void RescaleCamera()
    {
        // Cached size skips work until a resize; the fields start at zero, so the first call
        // computes.
        if (Screen.width == screenSizeX && Screen.height == screenSizeY)
        {
            return;
        }

        float targetaspect = 16.0f / 9.0f;
        // 1024x768 gives 1.333/1.778 = 0.75, so height 0.75 and y 0.125 letterbox it.
        float windowaspect = (float)Screen.width / (float)Screen.height / targetaspect;

        Camera camera = GetComponent<Camera>();
        if (windowaspect < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = windowaspect;
            rect.x = 0;
            rect.y = (1.0f - windowaspect) / 2.0f;

            camera.rect = rect;
        }
        else
        {
            // 2560x1080 gives 1.333, so width 0.75 and x 0.125.
            float scaleheight = 1.0f / windowaspect;

            Rect rect = camera.rect;

            rect.width = scaleheight;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleheight) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }

        screenSizeX = Screen.width;
        screenSizeY = Screen.height;
    }

    void OnPreCull()
    {
        if (Application.isEditor) return;
        Rect wp = Camera.main.rect;
        Rect nr = new Rect(0, 0, 1, 1);

        // Widened so GL.Clear also covers the bars, then restored.
        Camera.main.rect = nr;
        GL.Clear(true, true, Color.black);

        Camera.main.rect = wp;

    }
}
