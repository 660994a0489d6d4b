/*
 * Draws a rope between two points as a damped wave when the detailed rope setting is on, and falls
 * back to the base two-point line when it is off. The wave's amplitude comes from a Spring that
 * gets Velocity whenever the line is resized and is shaped by Damper and Strength, while the far
 * end eases toward point B so the rope appears to extend.
 */
using UnityEngine;

public class SpringLineRendererManager : SimpleLineRendererManager
{
    [Header("Spring Options")]
    public int Quality = 75;
    public float Damper = 20;
    public float Strength = 350;
    public float Velocity = 18;
    public float WaveCount = 6;
    public float WaveHeight = 20;
    public AnimationCurve SpringCurve;

    private Spring spring = new Spring();
    private Vector3 currentLinePosition = Vector3.zero;

    private void Awake()
    {
        spring = new Spring();
    }
    
    protected override void OnUpdate()
    {
        if (!GameManager.Instance.SaveManager.Data.IsDetailedRopeEffectEnabled)
        {
            // Only the point count is set here; positions come from the base update.
            if (LineRenderer.positionCount == 0 || LineRenderer.positionCount > 2)
            {
                LineRenderer.positionCount = 2;
            }
            base.OnUpdate();
            return;
        }
        
        // While hidden the line is emptied, the spring reset and the extending end parked at the
        // start point, so the rope grows out from the start when shown again.
        if (!visible)
        {
            if (PointAOverride != null)
            {
                currentLinePosition = PointAOverride.position;
            }
            else
            {
                currentLinePosition = PointA.position;
            }
            spring.Reset();
            if (LineRenderer.positionCount > 0)
                LineRenderer.positionCount = 0;
            return;
        }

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

        // Resizing to Quality + 1 points, e.g. 76 for Quality 75, is what restarts the wave each
        // time the line reappears.
        if (LineRenderer.positionCount == 0 || LineRenderer.positionCount < Quality + 1)
        {
            spring.SetVelocity(Velocity);
            LineRenderer.positionCount = Quality + 1;
        }

        spring.SetDamper(Damper);
        spring.SetStrength(Strength);
        spring.Update(Time.deltaTime);

        // Offsets are perpendicular to the rope: up is the world up vector rotated by a rotation
        // looking from A to B.
        var up = UnityEngine.Quaternion.LookRotation(currentPositions[1] - currentPositions[0]).normalized * Vector3.up;
        currentLinePosition = Vector3.Lerp(currentLinePosition, currentPositions[1], Time.deltaTime * InterpolationSpeed);

        for (var i = 0; i < Quality+1; i++)
        {
            var delta = (float)i / (float)Quality;
            // sin(delta × WaveCount × π) is 0 at both ends for whole wave counts such as 6, so the
            // endpoints stay put; spring.Value and SpringCurve scale the bulge along the rope.
            var offset = up * WaveHeight * Mathf.Sin(delta * WaveCount * Mathf.PI) * spring.Value * SpringCurve.Evaluate(delta);
            LineRenderer.SetPosition(i, Vector3.Lerp(currentPositions[0], currentLinePosition, delta) + offset);
        }
    }
}
