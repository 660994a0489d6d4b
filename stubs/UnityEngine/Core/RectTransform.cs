// Stand-in for UnityEngine.RectTransform: the transform of UI objects, a rectangle placed by anchors in its parent's
// rectangle. What it keeps is anchors, pivot, anchored position and size delta; its local position follows from them
// and the parent's rectangle, as in Unity (no layout engine: layout groups of the UI stand-in set these values).
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchoredPositionValue;
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        private float localZ;

        /// <summary>The parent's rectangle, in the parent's local space; a zero rectangle when the parent is no RectTransform.</summary>
        private Rect ParentRect => parent is RectTransform p ? p.rect : default;

        /// <summary>The point of the parent that the anchored position counts from: the anchors, interpolated by the pivot.</summary>
        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(
                    pr.x + Mathf.LerpUnclamped(anchorMinValue.x, anchorMaxValue.x, pivotValue.x) * pr.width,
                    pr.y + Mathf.LerpUnclamped(anchorMinValue.y, anchorMaxValue.y, pivotValue.y) * pr.height);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 p = AnchorReference + anchoredPositionValue;
                return new Vector3(p.x, p.y, localZ);
            }
            set
            {
                anchoredPositionValue = new Vector2(value.x, value.y) - AnchorReference;
                localZ = value.z;
                hasChanged = true;
            }
        }

        public Vector2 anchoredPosition
        {
            get => anchoredPositionValue;
            set
            {
                anchoredPositionValue = value;
                hasChanged = true;
            }
        }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredPositionValue.x, anchoredPositionValue.y, localZ);
            set
            {
                anchoredPositionValue = new Vector2(value.x, value.y);
                localZ = value.z;
                hasChanged = true;
            }
        }

        public Vector2 sizeDelta
        {
            get => sizeDeltaValue;
            set => sizeDeltaValue = value;
        }

        public Vector2 anchorMin
        {
            get => anchorMinValue;
            set => anchorMinValue = value;
        }

        public Vector2 anchorMax
        {
            get => anchorMaxValue;
            set => anchorMaxValue = value;
        }

        public Vector2 pivot
        {
            get => pivotValue;
            set => pivotValue = value;
        }

        /// <summary>The lower left corner's offset from the lower left anchor.</summary>
        public Vector2 offsetMin
        {
            get => anchoredPositionValue - Vector2.Scale(sizeDeltaValue, pivotValue);
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDeltaValue -= offset;
                anchoredPositionValue += Vector2.Scale(offset, Vector2.one - pivotValue);
            }
        }

        /// <summary>The upper right corner's offset from the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPositionValue + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue);
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDeltaValue += offset;
                anchoredPositionValue += Vector2.Scale(offset, pivotValue);
            }
        }

        /// <summary>The rectangle in local space: its size is the anchors' span of the parent plus sizeDelta, placed by the pivot.</summary>
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x;
                float h = pr.height * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y;
                return new Rect(-pivotValue.x * w, -pivotValue.y * h, w, h);
            }
        }

        /// <summary>Corners of the rectangle in local space: bottom left, top left, top right, bottom right.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        /// <summary>Corners of the rectangle in world space: bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
            {
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
            }
        }

        /// <summary>Sets the size along an axis, keeping the anchors.</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Rect pr = ParentRect;
            float parentSize = i == 0 ? pr.width : pr.height;
            Vector2 delta = sizeDeltaValue;
            delta[i] = size - parentSize * (anchorMaxValue[i] - anchorMinValue[i]);
            sizeDeltaValue = delta;
        }
    }
}
