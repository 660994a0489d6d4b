using Quantum;
using UnityEngine;

/// <summary>
/// Represents an instance of a HitBox for visualization purposes.
/// </summary>
public struct HitBoxVisualInstance
{
    private const float identifiersFontSize = 1;
    
    public string ID;
    public HitBoxType HitBoxType;
    public HitBoxPriority Priority;
    public Vector3 CurrentPosition;
    public Vector3 PreviousPosition;
    public float Radius;

    /// <summary>
    /// Constructor for HitBoxVisualInstance with specified HitBoxType, HitBoxPriority, CurrentPosition, PreviousPosition, and Radius.
    /// </summary>
    public HitBoxVisualInstance(HitBoxType hitBoxType, HitBoxPriority hitBoxPriority, Vector3 currentPosition, Vector3 previousPosition, float radius)
    {
        ID = "";
        HitBoxType = hitBoxType;
        Priority = hitBoxPriority;
        CurrentPosition = currentPosition;
        PreviousPosition = previousPosition;
        Radius = radius;
    }

    /// <summary>
    /// Constructor for HitBoxVisualInstance with specified ID, HitBoxType, HitBoxPriority, CurrentPosition, PreviousPosition, and Radius.
    /// </summary>
    public HitBoxVisualInstance(string id, HitBoxType hitBoxType, HitBoxPriority hitBoxPriority, Vector3 currentPosition, Vector3 previousPosition, float radius)
    {
        ID = id;
        HitBoxType = hitBoxType;
        Priority = hitBoxPriority;
        CurrentPosition = currentPosition;
        PreviousPosition = previousPosition;
        Radius = radius;
    }

    /// <summary>
    /// Draws the interpolation of the HitBox using the specified visualizer data.
    /// </summary>
    public void DrawInterpolation(StellarCollisionsVisualizerData visualizerData)
    {
        Shapes.Draw.LineGeometry = Shapes.LineGeometry.Volumetric3D;
        Shapes.Draw.Line(CurrentPosition, PreviousPosition, Radius * 2, UseColor(visualizerData).Alpha(UseColor(visualizerData).a / 2));
    }

    /// <summary>
    /// Draws the endpoint of the HitBox using the specified visualizer data.
    /// </summary>
    public void DrawEndpoint(StellarCollisionsVisualizerData visualizerData)
    {
        Shapes.Draw.LineGeometry = Shapes.LineGeometry.Volumetric3D;
        Shapes.Draw.Line(CurrentPosition, CurrentPosition, Radius * 2, UseColor(visualizerData));
    }

    /// <summary>
    /// Draws the identifier text of the HitBox using the specified visualizer data and text element.
    /// </summary>
    public void DrawIdentifier(StellarCollisionsVisualizerData visualizerData, Shapes.TextElement textElement)
    {
        // Calculate the size of the text element
        Vector2 textSize = new Vector2(2, identifiersFontSize);
        Vector3 position = CurrentPosition;
        position.z = -1;

        position.x -= textSize.x * 0.5f;

        // Draw the text element
        Shapes.Draw.TextRect(textElement, position, Vector2.zero, textSize, "HitBox: " + ID, Shapes.TextAlign.Bottom, identifiersFontSize);
    }

    /// <summary>
    /// Returns the color to be used for visualization based on the HitBox type and priority.
    /// </summary>
    private Color UseColor(StellarCollisionsVisualizerData visualizerData)
    {
        switch (HitBoxType)
        {
            case HitBoxType.ATTACK:
            {
                switch (Priority)
                {
                    case HitBoxPriority.WEAK:
                        return visualizerData.HitboxLow;
                    case HitBoxPriority.MEDIUM:
                        return visualizerData.HitboxMedium;
                    case HitBoxPriority.STRONG:
                        return visualizerData.HitboxHigh;
                }
                break;
            }

            case HitBoxType.REFLECT:
                return visualizerData.ReflectHitBox;
                
            case HitBoxType.REDIRECT:
                return visualizerData.RedirectHitBox;
                
            case HitBoxType.GRAB:
                return visualizerData.GrabHitBox;
                
            case HitBoxType.GRAB_HIT:
                return visualizerData.GrabHitHitBox;
        }

        return visualizerData.HitboxHigh;
    }
}
