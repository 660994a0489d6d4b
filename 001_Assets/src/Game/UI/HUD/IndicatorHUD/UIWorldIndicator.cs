using UnityEngine;

/// <summary>
/// Keeps a HUD element over a point of the world: places it on the canvas where the camera sees the point, raised by OffsetY
/// </summary>
public class UIWorldIndicator : SRMonoBehaviour
{
    public float OffsetY;

    private Transform target;
    private RectTransform canvasRect;

    public void Initialize(Transform target, RectTransform canvasRect)
    {
        this.target = target;
        this.canvasRect = canvasRect;
        UpdatePosition();
    }

    private void LateUpdate()
    {
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        if (target == null || canvasRect == null)
            return;

        Vector3 screenPoint = stellarCameraSystem.Camera.WorldToScreenPoint(target.position);

        if (screenPoint.z <= 0)
            return;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, screenPoint, null, out Vector2 localPoint))
        {
            ((RectTransform)transform).anchoredPosition = localPoint + new Vector2(0, OffsetY);
        }
    }
}
