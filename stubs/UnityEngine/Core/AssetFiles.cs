// Stand-in for the asset files of Unity's player build: the game's ScriptableObject assets (data), kept in the source
// tree as JSON, one asset a file named <Name>.asset.json (under 001_Assets/src/Data/ or beside the code that uses it):
//   { "$type": "StellarData", "$key": "Assets/Data/StellarData.asset", "StagesData": { "guid": "StagesData" }, ... }
// "$type" is the asset's class; "$key" the key that the game loads it by (Addressables, Resources), by default the file
// name without ".asset.json". The other entries are Unity's serialized fields (public or [SerializeField], by field
// name); a reference to another asset or prefab is { "guid": "<key>" }, resolved through EngineHost.LoadAsset(key) (a
// component-typed field takes that component of the prefab); a missing Sprite or Texture2D is a blank placeholder.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class AssetFiles
    {
        public const string Extension = ".asset.json";

        /// <summary>Registers each asset file below the project's asset roots with EngineHost under its key.</summary>
        public static void RegisterAll()
        {
            string root = Resources.ProjectRoot();
            foreach (string assetRoot in Resources.AssetRoots)
            {
                string dir = root == null ? null : Path.Combine(root, assetRoot);
                if (dir == null || !Directory.Exists(dir))
                {
                    continue;
                }
                foreach (string file in Directory.EnumerateFiles(dir, "*" + Extension, SearchOption.AllDirectories))
                {
                    string key = (string)JObject.Parse(File.ReadAllText(file))["$key"] ?? AssetName(file);
                    EngineHost.RegisterAsset(key, () => Load(file));
                }
            }
        }

        /// <summary>The asset of one file: an instance of its type with the file's fields, awake and enabled.</summary>
        public static ScriptableObject Load(string file)
        {
            JObject json = JObject.Parse(File.ReadAllText(file));
            string typeName = (string)json["$type"];
            Type type = EngineHost.FindType(typeName);
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                throw new InvalidDataException(file + ": \"$type\" " + typeName + " is not a ScriptableObject class");
            }
            json.Remove("$type");
            json.Remove("$key");
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = AssetName(file);
            using (JsonReader reader = json.CreateReader())
            {
                JsonSerializer.Create(JsonUtility.AssetSettings).Populate(reader, asset);
            }
            SerializedDefaults.Fill(asset);
            EngineHost.CallMessage(asset, "Awake");
            EngineHost.CallMessage(asset, "OnEnable");
            return asset;
        }

        private static string AssetName(string file)
        {
            string name = Path.GetFileName(file);
            return name.Substring(0, name.Length - Extension.Length);
        }

        /// <summary>Reads { "guid": "key" } as the asset registered under the key.</summary>
        internal sealed class ReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override bool CanWrite => false;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                string key = (string)JObject.Load(reader)["guid"];
                object asset = EngineHost.LoadAsset(key);
                if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(objectType))
                {
                    asset = prefab.GetComponent(objectType);
                }
                if (asset == null && objectType == typeof(Sprite))
                {
                    asset = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
                    ((Sprite)asset).name = key;
                }
                else if (asset == null && objectType == typeof(Texture2D))
                {
                    asset = new Texture2D(1, 1) { name = key };
                }
                if (asset == null || !objectType.IsInstanceOfType(asset))
                {
                    throw new JsonSerializationException("No " + objectType.Name + " asset registered under \"" + key + "\"");
                }
                return asset;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}
