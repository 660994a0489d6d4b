// Stand-in for UnityEngine.Camera: a view's settings and its projection between world and screen points (a plain
// perspective or orthographic projection); rendering draws nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera, in an active object, tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.LiveGameObjects())
                {
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        /// <summary>The part of the screen (0..1) that the camera draws to.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public bool allowHDR { get; set; } = true;

        public bool useOcclusionCulling { get; set; } = true;

        /// <summary>How many times Render was called.</summary>
        public int RenderCount { get; private set; }

        /// <summary>The camera's area in pixels of its target (the screen or its texture).</summary>
        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }

        public float aspect => pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f;

        public void Render() => RenderCount++;

        /// <summary>A world point as viewport coordinates (0..1 across the camera's area) and its depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAt(v.z);
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                halfWidth == 0f ? 0.5f : (v.x / halfWidth + 1f) / 2f,
                halfHeight == 0f ? 0.5f : (v.y / halfHeight + 1f) / 2f,
                v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 vp = WorldToViewportPoint(position);
            Rect pr = pixelRect;
            return new Vector3(pr.x + vp.x * pr.width, pr.y + vp.y * pr.height, vp.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            Vector3 v = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pr = pixelRect;
            return ViewportToWorldPoint(new Vector3(
                pr.width == 0f ? 0f : (position.x - pr.x) / pr.width,
                pr.height == 0f ? 0f : (position.y - pr.y) / pr.height,
                position.z));
        }

        /// <summary>Half the height of the view at a depth: the orthographic size, or the frustum's at that distance.</summary>
        private float HalfHeightAt(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }
}
