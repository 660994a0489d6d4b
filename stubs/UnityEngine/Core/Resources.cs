// Stand-in for UnityEngine.Resources and TextAsset: assets by their path under a Resources folder, from what the host
// registered (EngineHost.RegisterAsset) or from the project's files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly string[] AssetRoots = { "001_Assets/src", "002_Mesh/src" };
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes" };
        private static Dictionary<string, string> files;
        private static readonly Dictionary<string, Object> fileAssets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>The asset registered under the path, else a text file at Resources/path.(json|txt|bytes)
        /// below the project's asset roots; null when neither is there or it is not of the type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            object asset = EngineHost.LoadAsset(path) ?? EngineHost.LoadAsset(Normalize(path));
            if (asset == null)
            {
                asset = LoadFile(Normalize(path));
            }
            return asset is Object o && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>Every asset of the type at the path or in the folder of that path (and below).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Normalize(path);
            List<T> found = new List<T>();
            foreach (string key in EngineHost.AssetKeys.ToArray())
            {
                string name = Normalize(key);
                if (folder.Length == 0 || name == folder || name.StartsWith(folder + "/", StringComparison.Ordinal))
                {
                    if (EngineHost.LoadAsset(key) is T t && !found.Contains(t))
                    {
                        found.Add(t);
                    }
                }
            }
            foreach (string name in Files().Keys)
            {
                if ((folder.Length == 0 || name == folder || name.StartsWith(folder + "/", StringComparison.Ordinal)) && LoadFile(name) is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static Object[] LoadAll(string path) => LoadAll<Object>(path);

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        /// <summary>A key without extension, with "/" separators, and from the part after the last "Resources/".</summary>
        private static string Normalize(string path)
        {
            string p = path.Replace('\\', '/').Trim('/');
            int r = p.LastIndexOf("Resources/", StringComparison.Ordinal);
            if (r >= 0 && (r == 0 || p[r - 1] == '/'))
            {
                p = p.Substring(r + "Resources/".Length);
            }
            string ext = Path.GetExtension(p);
            return ext.Length > 0 && !ext.Contains('/') ? p.Substring(0, p.Length - ext.Length) : p;
        }

        private static Object LoadFile(string name)
        {
            if (fileAssets.TryGetValue(name, out Object cached) && cached)
            {
                return cached;
            }
            if (!Files().TryGetValue(name, out string file))
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(file);
            TextAsset asset = new TextAsset(bytes) { name = Path.GetFileNameWithoutExtension(file) };
            fileAssets[name] = asset;
            return asset;
        }

        /// <summary>The text files below the Resources folders of the project, by their Resources path.</summary>
        private static Dictionary<string, string> Files()
        {
            if (files != null)
            {
                return files;
            }
            files = new Dictionary<string, string>();
            string root = ProjectRoot();
            if (root == null)
            {
                return files;
            }
            foreach (string assetRoot in AssetRoots)
            {
                string dir = Path.Combine(root, assetRoot);
                if (!Directory.Exists(dir))
                {
                    continue;
                }
                foreach (string resources in Directory.EnumerateDirectories(dir, "Resources", SearchOption.AllDirectories))
                {
                    foreach (string file in Directory.EnumerateFiles(resources, "*", SearchOption.AllDirectories))
                    {
                        if (TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                        {
                            string rel = Path.GetRelativePath(resources, file).Replace('\\', '/');
                            string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                            files.TryAdd(key, file);
                        }
                    }
                }
            }
            return files;
        }

        /// <summary>The folder holding Assembly-CSharp.csproj, found upward from the current folder or the program's.</summary>
        internal static string ProjectRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj")))
                    {
                        return d.FullName;
                    }
                }
            }
            return null;
        }

        internal static void Reset()
        {
            files = null;
            fileAssets.Clear();
        }
    }

    /// <summary>A text or binary file as an asset.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public byte[] bytes => (byte[])data.Clone();

        public override string ToString() => text;
    }
}
