/*
 * Draws ECB debug shapes with the Shapes library. One is a diamond outline from four corner points
 * with a band of configurable thickness; the other is a cross marker at a root point. Each draw
 * method builds a point list and fills it as a single polygon, using colours and sizes from
 * StellarCollisionsVisualizerData.
 */
using UnityEngine;
using Freya;
using Shapes;


/// <summary>
/// Only the x and y of these points are used by the drawing code.
/// </summary>
public struct ECBVisualInstance
{
    public Vector3 Top, Bottom, Left, Right, Root;

    // Constructor
    public ECBVisualInstance(Vector3 top, Vector3 bottom, Vector3 left, Vector3 right, Vector3 root)
    {
        this.Top = top;
        this.Bottom = bottom;
        this.Left = left;
        this.Right = right;
        this.Root = root;
    }


    public void DrawShape(StellarCollisionsVisualizerData VisualizerData)
    {
        Draw.LineGeometry = LineGeometry.Flat2D;

        using (Shapes.PolygonPath pathBoohoo = new Shapes.PolygonPath())
        {
            pathBoohoo.AddPoints(DiamondPath(VisualizerData));
            Draw.Polygon(pathBoohoo, VisualizerData.ECBDiamondColor);
        }
    }

    /// <summary>
    /// The inner edge of the band is found by shifting the Top–Right edge by thickness along its
    /// perpendicular, then intersecting that shifted line with the segment from Top to the centre.
    /// The intersection's distance to the centre, divided by Top's distance, gives a uniform scale
    /// for the inner diamond. Example: corners (0,1), (1,0), (0,-1), (-1,0) with thickness 0.2 give
    /// a factor of about 0.717, so innerTop is (0, 0.717).
    /// </summary>
    private System.Collections.Generic.IEnumerable<Vector2> DiamondPath(StellarCollisionsVisualizerData VisualizerData)
    {
        float thickness = VisualizerData.ECBDiamondThickness;
        Vector3 middle = (Top + Right + Bottom + Left) * 0.25f;
        Vector3 middleDiamond = (Top + Right) * 0.5f;
        Freya.Ray2D rayHelper = new Freya.Ray2D((Vector2)middleDiamond, Vector2.Perpendicular((Vector2)(Top - Right)).normalized);
        Line2D helper = new Line2D(rayHelper.GetPoint(thickness), (Vector2)Top.DirTo(Right));
        LineSegment2D original = new Freya.LineSegment2D((Vector2)Top, (Vector2)middle);
        // With no intersection, such as when the thickness reaches past the centre, the diamond is
        // drawn solid with no hole.
        if (!original.Intersect(helper, out Vector2 point))
        {
            return new Vector2[] { (Vector2)Top, (Vector2)Right, (Vector2)Bottom, (Vector2)Left };
        }

        float factorTime = Mathfs.InverseLerp(0f, original.Length, new LineSegment2D(point, (Vector2)middle).Length);

        Vector2 innerTop = new Vector2(middle.x + factorTime * (Top.x - middle.x), middle.y + factorTime * (Top.y - middle.y));
        Vector2 innerLeft = new Vector2(middle.x + factorTime * (Left.x - middle.x), middle.y + factorTime * (Left.y - middle.y));
        Vector2 innerBottom = new Vector2(middle.x + factorTime * (Bottom.x - middle.x), middle.y + factorTime * (Bottom.y - middle.y));
        Vector2 innerRight = new Vector2(middle.x + factorTime * (Right.x - middle.x), middle.y + factorTime * (Right.y - middle.y));
        // The outer loop and the inner loop, in reverse order, meet at Top, so the single polygon
        // covers only the band between them.
        return new Vector2[]{
            (Vector2)Top, (Vector2)Right, (Vector2)Bottom, (Vector2)Left, (Vector2)Top, innerTop, innerLeft, innerBottom, innerRight, innerTop
        };
    }

    public void DrawRoot(StellarCollisionsVisualizerData visualizerData)
    {
        using (Shapes.PolygonPath pathPolygon = new Shapes.PolygonPath())
        {
            pathPolygon.AddPoints(RootPath(visualizerData));
            Draw.Polygon(pathPolygon, visualizerData.ECBRootColor);
        }
    }

    /// <summary>
    /// Twelve corners of a plus sign centred on Root. Each arm reaches half of ECBRootSize, and
    /// each bar extends ECBRootThickness to either side, capped at the arm length. Example: size 1
    /// and thickness 0.1 give arms to ±0.5 and bars 0.2 wide; a thickness of 0.5 or more fills a
    /// square.
    /// </summary>
    private System.Collections.Generic.IEnumerable<Vector2> RootPath(StellarCollisionsVisualizerData visualizerData)
    {
        float rootInnerSizeX = visualizerData.ECBRootSize * 0.5f;
        float rootInnerSizeY = Mathfs.Min(visualizerData.ECBRootThickness, rootInnerSizeX);
        return new Vector2[]{
            new Vector2(Root.x + rootInnerSizeY, Root.y + rootInnerSizeX),
            new Vector2(Root.x + rootInnerSizeY, Root.y + rootInnerSizeY),
            new Vector2(Root.x + rootInnerSizeX, Root.y + rootInnerSizeY),
            new Vector2(Root.x + rootInnerSizeX, Root.y - rootInnerSizeY),
            new Vector2(Root.x + rootInnerSizeY, Root.y - rootInnerSizeY),
            new Vector2(Root.x + rootInnerSizeY, Root.y - rootInnerSizeX),
            new Vector2(Root.x - rootInnerSizeY, Root.y - rootInnerSizeX),
            new Vector2(Root.x - rootInnerSizeY, Root.y - rootInnerSizeY),
            new Vector2(Root.x - rootInnerSizeX, Root.y - rootInnerSizeY),
            new Vector2(Root.x - rootInnerSizeX, Root.y + rootInnerSizeY),
            new Vector2(Root.x - rootInnerSizeY, Root.y + rootInnerSizeY),
            new Vector2(Root.x - rootInnerSizeY, Root.y + rootInnerSizeX)
        };
    }
}
