// Stand-in for Freya Holmér's Shapes (namespace Shapes): the immediate-mode drawer and the Draw calls used. Draw state
// is kept; shapes are not drawn (no renderer), so nothing calls DrawShapes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

namespace Shapes
{
    public enum LineGeometry
    {
        Flat2D,
        Volumetric3D,
    }

    public enum ShapesBlendMode
    {
        Transparent,
    }

    public enum TextAlign
    {
        Bottom,
    }

    /// <summary>A component that draws shapes for each camera in DrawShapes, while it is enabled.</summary>
    public class ImmediateModeShapeDrawer : MonoBehaviour
    {
        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void DrawShapes(Camera cam)
        {
        }
    }

    /// <summary>A polygon outline made of points.</summary>
    public class PolygonPath : IDisposable
    {
        public readonly List<Vector2> Points = new List<Vector2>();

        public void AddPoints(IEnumerable<Vector2> points) => Points.AddRange(points);

        public void Dispose() => Points.Clear();
    }

    /// <summary>A text slot that keeps its last text between frames.</summary>
    public class TextElement : IDisposable
    {
        public string Text { get; internal set; }

        public void Dispose() => Text = null;
    }

    public static class Draw
    {
        public static LineGeometry LineGeometry { get; set; }

        public static CompareFunction ZTest { get; set; }

        public static ShapesBlendMode BlendMode { get; set; }

        /// <summary>Opens a draw command for the camera; the Draw calls inside it belong to it until disposed.</summary>
        public static IDisposable Command(Camera cam, RenderPassEvent cameraEvent) => new DrawCommand();

        public static void Polygon(PolygonPath path, Color color)
        {
        }

        public static void Line(Vector3 start, Vector3 end, float thickness, Color color)
        {
        }

        public static void TextRect(TextElement element, Vector3 position, Vector2 pivot, Vector2 size, string content, TextAlign align, float fontSize)
        {
            element.Text = content;
        }

        private sealed class DrawCommand : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
