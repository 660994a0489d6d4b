// Stand-in for UnityEngine's rendering objects (textures, sprites, materials, shaders, meshes, renderers, lights):
// assets and components that keep the values the game sets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool isReadable { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        /// <summary>The texture that rendering goes to; null for the screen.</summary>
        public static RenderTexture active { get; set; }

        public int depth { get; set; }

        public bool created { get; private set; }

        public bool Create()
        {
            created = true;
            return true;
        }

        public bool IsCreated() => created;
    }

    /// <summary>A picture's rectangle in a texture.</summary>
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        /// <summary>The pivot in pixels from the rectangle's lower left corner.</summary>
        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; } = 100f;

        /// <summary>A sprite over a texture's rectangle; the pivot is given relative to the rectangle (0..1).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : "",
            };
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>A number for a property name, the same for the same name for the whole run.</summary>
        public static int PropertyToID(string name)
        {
            lock (propertyIds)
            {
                if (!propertyIds.TryGetValue(name, out int id))
                {
                    id = propertyIds.Count + 1;
                    propertyIds[name] = id;
                }
                return id;
            }
        }

        internal static string NameOfID(int id)
        {
            lock (propertyIds)
            {
                return propertyIds.FirstOrDefault(p => p.Value == id).Key;
            }
        }

        /// <summary>The shader of that name (made on first use: every name is a shader here).</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    /// <summary>Named shader values (floats, colours, vectors, textures) by property id: what Material and
    /// MaterialPropertyBlock keep.</summary>
    [Serializable]
    internal sealed class ShaderValues
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal T Get<T>(int id, T fallback) => values.TryGetValue(id, out object v) && v is T t ? t : fallback;

        internal void Set(int id, object value) => values[id] = value;

        internal bool Has(int id) => values.ContainsKey(id);

        internal ShaderValues Copy()
        {
            ShaderValues copy = new ShaderValues();
            foreach (KeyValuePair<int, object> pair in values)
            {
                copy.values[pair.Key] = pair.Value;
            }
            return copy;
        }
    }

    public class Material : Object
    {
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        private ShaderValues values = new ShaderValues();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        /// <summary>A copy of another material: shader, values and keywords.</summary>
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = source.values.Copy();
            keywords.UnionWith(source.keywords);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor(ColorId);
            set => SetColor(ColorId, value);
        }

        public bool HasProperty(string name) => values.Has(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => values.Has(nameID);

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => values.Set(nameID, value);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => values.Get(nameID, 0f);

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => values.Set(nameID, value);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => values.Get(nameID, Color.clear);

        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => values.Set(nameID, value);
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public Vector4 GetVector(int nameID) => values.Get(nameID, default(Vector4));

        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => values.Set(nameID, value);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => values.Get<Texture>(nameID, null);

        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    /// <summary>Per-renderer overrides of material values.</summary>
    public sealed class MaterialPropertyBlock
    {
        private ShaderValues values = new ShaderValues();

        public void Clear() => values.values.Clear();

        internal MaterialPropertyBlock CopyTo(MaterialPropertyBlock target)
        {
            target.values = values.Copy();
            return target;
        }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => values.Set(nameID, value);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => values.Get(nameID, 0f);

        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetInt(int nameID, int value) => SetFloat(nameID, value);

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => values.Set(nameID, value);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => values.Get(nameID, Color.clear);

        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => values.Set(nameID, value);

        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => values.Set(nameID, value);
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }

        /// <summary>Normals and tangents are for drawing, which doesn't happen here.</summary>
        public void RecalculateNormals()
        {
        }

        public void RecalculateTangents()
        {
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh meshValue;
        private bool ownMesh;

        public Mesh sharedMesh
        {
            get => meshValue;
            set
            {
                meshValue = value;
                ownMesh = false;
            }
        }

        /// <summary>The filter's own mesh: a copy of the shared one (or a new empty one) on first use, as in Unity.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownMesh || meshValue == null)
                {
                    meshValue = meshValue == null ? new Mesh() : new Mesh { name = meshValue.name + " Instance", vertices = meshValue.vertices.ToArray(), triangles = meshValue.triangles.ToArray() };
                    ownMesh = true;
                }
                return meshValue;
            }
            set
            {
                meshValue = value;
                ownMesh = true;
            }
        }
    }

    public class Renderer : Component
    {
        private bool enabledValue = true;
        private Material[] sharedMaterialsValue = new Material[0];
        private bool ownMaterials;
        private MaterialPropertyBlock propertyBlock;

        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }

        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

        public Material sharedMaterial
        {
            get => sharedMaterialsValue.Length > 0 ? sharedMaterialsValue[0] : null;
            set
            {
                if (sharedMaterialsValue.Length == 0)
                {
                    sharedMaterialsValue = new Material[1];
                }
                sharedMaterialsValue[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])sharedMaterialsValue.Clone();
            set
            {
                sharedMaterialsValue = (Material[])(value ?? new Material[0]).Clone();
                ownMaterials = false;
            }
        }

        /// <summary>The renderer's own materials: copies of the shared ones made on first use, as in Unity.</summary>
        public Material material
        {
            get => materials.FirstOrDefault();
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    sharedMaterialsValue = sharedMaterialsValue.Select(m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null).ToArray();
                    ownMaterials = true;
                }
                return (Material[])sharedMaterialsValue.Clone();
            }
            set
            {
                sharedMaterialsValue = (Material[])(value ?? new Material[0]).Clone();
                ownMaterials = true;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) => propertyBlock = properties == null ? null : properties.CopyTo(new MaterialPropertyBlock());

        private readonly System.Collections.Generic.Dictionary<int, MaterialPropertyBlock> materialPropertyBlocks = new System.Collections.Generic.Dictionary<int, MaterialPropertyBlock>();

        /// <summary>The property block of one material of the renderer.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
        {
            if (properties == null)
            {
                materialPropertyBlocks.Remove(materialIndex);
            }
            else
            {
                materialPropertyBlocks[materialIndex] = properties.CopyTo(new MaterialPropertyBlock());
            }
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex)
        {
            if (materialPropertyBlocks.TryGetValue(materialIndex, out MaterialPropertyBlock block))
            {
                block.CopyTo(dest);
            }
            else
            {
                dest.Clear();
            }
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            if (propertyBlock != null)
            {
                propertyBlock.CopyTo(dest);
            }
            else
            {
                dest.Clear();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        private readonly Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) => blendShapeWeights[index] = value;

        public float GetBlendShapeWeight(int index) => blendShapeWeights.TryGetValue(index, out float w) ? w : 0f;

        /// <summary>A snapshot of the shared mesh as posed (no skinning here: the rest pose), scaled as the renderer when asked.</summary>
        public void BakeMesh(Mesh mesh, bool useScale)
        {
            Vector3 scale = useScale ? transform.lossyScale : Vector3.one;
            mesh.vertices = (sharedMesh?.vertices ?? new Vector3[0]).Select(v => Vector3.Scale(v, scale)).ToArray();
            mesh.triangles = (sharedMesh?.triangles ?? new int[0]).ToArray();
        }

        public void BakeMesh(Mesh mesh) => BakeMesh(mesh, false);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        /// <summary>A new line renderer has two positions, as Unity's.</summary>
        private Vector3[] points = { Vector3.zero, new Vector3(0, 0, 1) };

        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, Math.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public Vector3 GetPosition(int index) => points[index];
    }

    public sealed class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public float intensity { get; set; } = 1f;

        public LightShadows shadows { get; set; } = LightShadows.None;
    }

    /// <summary>The scene's ambient light and fog.</summary>
    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f);

        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f);

        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f);

        public static bool fog { get; set; }

        public static Color fogColor { get; set; } = Color.gray;

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; } = 300f;
    }

    public static class GUIUtility
    {
        /// <summary>The clipboard: kept in memory.</summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>Immediate drawing: nothing is drawn.</summary>
    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    /// <summary>Editor drawing: nothing is drawn; the colour is kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }
    }
}
