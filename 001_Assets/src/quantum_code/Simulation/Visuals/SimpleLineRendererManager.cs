/*
 * Draws a two-point line from a simulated SimpleLineRenderer. UpdateVisuals, given the component
 * pointer, toggles VisualsGameObject, copies endpoint positions into PointA, PointB and both
 * arrays, and stores the rotation mode. LateUpdate then, while visible, snaps overridden ends to
 * their override transforms, rotates each end, eases the drawn positions toward their targets and
 * sends them to the LineRenderer.
 */
using UnityEngine;
using Quantum;

public class SimpleLineRendererManager : MonoBehaviour
{
    public GameObject VisualsGameObject;

    public Transform PointA;
    public Transform PointB;
    public LineRenderer LineRenderer;
    /// <summary>
    /// Scales the per-frame Lerp factor Time.deltaTime * InterpolationSpeed; at 60 fps that is
    /// about 1.08, which Lerp clamps to 1, so the drawn point reaches its target in one frame.
    /// </summary>
    public float InterpolationSpeed = 65f;

    [Header("Snap joints")]
    public Transform PointAOverride;
    public Transform PointBOverride;

    /// <summary>
    /// Index 0 is end A and 1 is end B; lastKnownPositions holds the targets and currentPositions
    /// the drawn positions.
    /// </summary>
    protected Vector3[] lastKnownPositions = new Vector3[2];
    protected Vector3[] currentPositions = new Vector3[2];
    protected bool visible = false;
    protected SimpleLineEndRotationMode rotationMode;

    private void LateUpdate()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
        if (!visible)
            return;

        // An override transform moves its end every frame, taking precedence over the simulation
        // position.
        if (PointAOverride != null)
        {
            PointA.position = PointAOverride.position;
            lastKnownPositions[0] = PointA.position;
            currentPositions[0] = PointA.position;
        }
        if (PointBOverride != null)
        {
            PointB.position = PointBOverride.position;
            currentPositions[1] = PointB.position;
            lastKnownPositions[1] = PointB.position;
        }

        UpdateEndRotation(PointA, PointB, rotationMode);
        UpdateEndRotation(PointB, PointA, rotationMode);

        for (int i = 0; i < currentPositions.Length; i++)
            currentPositions[i] = Vector3.Lerp(currentPositions[i], lastKnownPositions[i], Time.deltaTime * InterpolationSpeed);

        LineRenderer.SetPosition(0, currentPositions[0]);
        LineRenderer.SetPosition(1, currentPositions[1]);
    }

    public virtual unsafe void UpdateVisuals(SimpleLineRenderer* simpleLineRenderer)
    {
        visible = simpleLineRenderer->Visible;
        
        if (!simpleLineRenderer->Visible)
        {
            if (VisualsGameObject.activeSelf)
                VisualsGameObject.SetActive(false);

            return;
        }

        // Ends that have an override skip simulation data here; OnUpdate positions them instead.
        if (PointAOverride == null)
        {
            PointA.position = simpleLineRenderer->PointA.ToUnityVector3();
            lastKnownPositions[0] = PointA.position;
            currentPositions[0] = PointA.position;
        }
        if (PointBOverride == null)
        {
            PointB.position = simpleLineRenderer->PointB.ToUnityVector3();
            lastKnownPositions[1] = PointB.position;
            currentPositions[1] = PointB.position;
        }
        
        rotationMode = simpleLineRenderer->PointARotationMode;

        if (!VisualsGameObject.activeSelf)
            VisualsGameObject.SetActive(true);
    }

    /// <summary>
    /// Turns the end about Z so its local up axis follows the 2D direction: Atan2 measures from +X,
    /// and subtracting 90 degrees moves that to +Y. With the other end directly to the right, Atan2
    /// gives 0 and the angle becomes -90. Other modes leave the rotation unchanged.
    /// </summary>
    public void UpdateEndRotation(Transform endPoint, Transform otherEnd, SimpleLineEndRotationMode rotationMode)
    {
        Vector2 direction = Vector2.zero;
        switch (rotationMode)
        {
            case SimpleLineEndRotationMode.ALWAYS_FACING_NEXT_NODE:
                direction = (otherEnd.position - endPoint.position).normalized;
                endPoint.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x) - 90);
                break;

            case SimpleLineEndRotationMode.ALWAYS_FACING_PREVIOUS_NODE:
                direction = (endPoint.position - otherEnd.position).normalized;
                endPoint.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x) - 90);
                break;
        }

        return;
    }
}
