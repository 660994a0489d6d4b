/*
 * Points edge-of-screen arrows at treasures in the Collectors mode, drawing from a fixed pool of
 * cursor objects. While the simulation runs, each frame first frees and hides cursors whose entity
 * no longer exists or is back on screen. It then walks every entity with CollectorTreasure and
 * Transform2D in the predicted frame. A treasure already in usedCursorsDict has its cursor shown,
 * pinned to the screen border, rotated toward it and scaled by camera distance. An unmapped
 * off-screen treasure claims the first free cursor, which is shown and placed on the next frame.
 * The dictionary and each cursor's Entity field must stay in step.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class CollectorsHUDTreasureCursorsManager : SRMonoBehaviour
{
    public RectTransform CanvasRect;
    public RectTransform ClampRect;
    /// <summary>
    /// The pool size caps how many treasures can have arrows at once; other off-screen treasures
    /// wait until a cursor is freed.
    /// </summary>
    public CollectorsHUDTreasureCursor[] Cursors = new CollectorsHUDTreasureCursor[0];

    /// <summary>
    /// Camera-to-treasure distance maps linearly onto icon scale. At MinDistance or closer the
    /// scale is MaxScale, and at MaxDistance or farther it is MinScale. For example, a distance of
    /// 50 gives t = 0.5 and a scale of 0.7.
    /// </summary>
    [Header("Distance Scaling")]
    public float MinScale = 0.4f;
    public float MaxScale = 1f;
    public float MinDistance = 20f;
    public float MaxDistance = 80f;
    
    /// <summary>
    /// Fetched lazily and fetched again whenever it compares equal to null, which with Unity's
    /// equality includes a destroyed camera.
    /// </summary>
    private Camera currentCamera;
    private Dictionary<EntityRef, CollectorsHUDTreasureCursor> usedCursorsDict = new();

    private unsafe void Update()
    {
        if (!stellarSimulationSystem.SimulationActive)
        {
            return;
        }

        Frame frame = stellarSimulationSystem.PredictedFrame;
        if (frame == null)
        {
            return;
        }

        if (currentCamera == null)
        {
            currentCamera = stellarCameraSystem.Camera;
        }

        // Rebuilt every frame in Cursors order, so free cursors are handed out in that order.
        List<CollectorsHUDTreasureCursor> unusedCursors = new();

        // Get Unused cursors, check that they matches to curent treasures
        for (int i = 0; i < Cursors.Length; i++)
        {
            CollectorsHUDTreasureCursor cursor = Cursors[i];

            // Clear unused cursors that has assigned entity and destroyed.
            if (!frame.Exists(cursor.Entity))
            {
                // Removing a key the dictionary does not hold does nothing, so an already free
                // cursor passes through here harmlessly.
                usedCursorsDict.Remove(cursor.Entity);
                cursor.Entity = EntityRef.None;
            }
            // Clear unused cursors that has assigned entity but not destroyed.
            else if (EntityUtils.TryGetTransform(frame, cursor.Entity, out var cd)
                     && IsTransformVisible(cd->Position.ToUnityVector2()))
            {
                // The treasure is back in view, so its arrow is released; it is claimed again if
                // the treasure leaves the view.
                usedCursorsDict.Remove(cursor.Entity);
                cursor.Entity = EntityRef.None;
            }

            if (cursor.Entity == EntityRef.None)
            {
                unusedCursors.Add(cursor);
                if (cursor.gameObject.activeSelf)
                {
                    cursor.gameObject.SetActive(false);
                }
            }
        }

        // Get non visible treasures and assign cursors
        var filter = frame.Filter<CollectorTreasure, Transform2D>();
        while (filter.NextUnsafe(out EntityRef treasureEntity, out var _, out var treasure2DTransform))
        {
            // Treasure have an assigned cursor
            if (usedCursorsDict.TryGetValue(treasureEntity, out CollectorsHUDTreasureCursor usedCursor))
            {
                // Activation happens here rather than at assignment, so a cursor first appears on
                // the frame after it is claimed.
                if (!usedCursor.gameObject.activeSelf)
                {
                    usedCursor.gameObject.SetActive(true);
                }

                Vector3 worldPosition = treasure2DTransform->Position.ToUnityVector3();
                Vector2 viewportPosition =
                    (Vector2) currentCamera.WorldToViewportPoint(worldPosition);
            
                // Viewport coordinates are clamped to 0..1 before scaling to pixels, which pins
                // the point to the screen border. For example, viewport (1.3, 0.4) on a 1920x1080
                // screen gives (1920, 432).
                Vector2 screenPosition = new Vector2(
                    Mathf.Clamp01(viewportPosition.x) * Screen.width, 
                    Mathf.Clamp01(viewportPosition.y) * Screen.height);
            
                // The null camera argument treats the canvas as screen-space overlay; the
                // resulting local point is then clamped to ClampRect.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRect, screenPosition, null, out Vector2 localPoint);
                usedCursor.Container.anchoredPosition = ClampToRect(localPoint, ClampRect);
            
                // The angle uses the unclamped viewport position measured from the screen centre.
                // For example, viewport (1.3, 0.5) gives direction (0.8, 0) and an angle of 0,
                // pointing right.
                Vector2 direction = viewportPosition - Vector2.one * 0.5f;
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                usedCursor.RotationPivot.rotation = Quaternion.Euler(0, 0, angle);

                // Scale the icon based on the distance from the camera
                float distance = Vector3.Distance(currentCamera.transform.position, worldPosition);
                float t = Mathf.InverseLerp(MinDistance, MaxDistance, distance);

                float scale = Mathf.Lerp(MaxScale, MinScale, t);
                usedCursor.TreasureIcon.localScale = Vector3.one * scale;
                
            }
            // Treasure needs a cursor
            else if(unusedCursors.Count > 0 && !IsTransformVisible(treasure2DTransform->Position.ToUnityVector2()))
            {
                CollectorsHUDTreasureCursor unusedCursor = unusedCursors[0];
                unusedCursor.Entity = treasureEntity;
                unusedCursors.RemoveAt(0);
                usedCursorsDict.Add(treasureEntity, unusedCursor);
            }
        }
    }
    
    /// <summary>
    /// Treats the rect's anchoredPosition as its centre and half its size as the extents. For
    /// example, centre (0, 0) and size 800x400 turn (600, 100) into (400, 100).
    /// </summary>
    private Vector2 ClampToRect(Vector2 position, RectTransform rect)
    {
        Vector2 size = rect.rect.size * 0.5f;
        Vector2 anchored = rect.anchoredPosition;

        float clampedX = Mathf.Clamp(position.x, anchored.x - size.x, anchored.x + size.x);
        float clampedY = Mathf.Clamp(position.y, anchored.y - size.y, anchored.y + size.y);

        return new Vector2(clampedX, clampedY);
    }

    private bool IsTransformVisible(Vector2 worldPosition)
    {
        Vector3 viewportPosition = currentCamera.WorldToViewportPoint(worldPosition);
        // The bounds are strict, so a point exactly on a screen edge counts as not visible.
        return viewportPosition.x > 0 && viewportPosition.x < 1 &&
               viewportPosition.y > 0 && viewportPosition.y < 1;
    }
}
