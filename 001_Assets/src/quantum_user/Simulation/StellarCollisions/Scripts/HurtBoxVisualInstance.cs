using Quantum;
using UnityEngine;

/// <summary>
/// Represents an instance of a HurtBox for visualization purposes.
/// </summary>
public struct HurtBoxVisualInstance
{
    private const float identifiersFontSize = 1;
    
    public string ID;
    public Vector3 PointA;
    public Vector3 PointB;
    public float Radius;
    public bool IsIntangible;
    public bool IsInvincible;

    /// <summary>
    /// Constructor for HurtBoxVisualInstance with specified PointA, PointB, Radius, IsIntangible, and IsInvincible.
    /// </summary>
    public HurtBoxVisualInstance(Vector3 pointA, Vector3 pointB, float radius, bool isIntangible, bool isInvincible)
    {
        ID = "";
        PointA = pointA;
        PointB = pointB;
        Radius = radius;
        IsIntangible = isIntangible;
        IsInvincible = isInvincible;
    }

    /// <summary>
    /// Constructor for HurtBoxVisualInstance with specified ID, PointA, PointB, Radius, IsIntangible, and IsInvincible.
    /// </summary>
    public HurtBoxVisualInstance(string id, Vector3 pointA, Vector3 pointB, float radius, bool isIntangible, bool isInvincible)
    {
        ID = id;
        PointA = pointA;
        PointB = pointB;
        Radius = radius;
        IsIntangible = isIntangible;
        IsInvincible = isInvincible;
    }

    /// <summary>
    /// Draws the hurtbox using the specified visualizer data.
    /// </summary>
    public void DrawHurtbox(StellarCollisionsVisualizerData visualizerData)
    {
        Shapes.Draw.LineGeometry = Shapes.LineGeometry.Volumetric3D;
        Shapes.Draw.Line(PointA, PointB, Radius * 2, UseColor(visualizerData));
    }

    /// <summary>
    /// Draws the identifier with the specified visualizer data and text element.
    /// </summary>
    internal void DrawIdentifier(StellarCollisionsVisualizerData visualizerData, Shapes.TextElement textElement)
    {
        // Calculate the size of the text element
        Vector2 textSize = new Vector2(2, identifiersFontSize);
        Vector3 position = (PointA + PointB) * 0.5f;
        position.z = -1;

        position.x -= textSize.x * 0.5f;

        // Draw the text element
        Shapes.Draw.TextRect(textElement, position, Vector2.zero, textSize, "HurtBox: " + ID, Shapes.TextAlign.Bottom, identifiersFontSize);
    }

    /// <summary>
    /// Returns the color to be used for visualization based on the hurtbox's tangibility and invincibility.
    /// </summary>
    private Color UseColor(StellarCollisionsVisualizerData visualizerData)
    {
        if (IsIntangible)
            return visualizerData.HurtboxIntangible;
        
        else if (IsInvincible)
            return visualizerData.HurtboxInvincible;
        
        return visualizerData.HurtboxDefault;
    }
}
