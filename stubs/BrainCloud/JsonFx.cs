// Stand-in for the JsonFx reader and writer bundled with brainCloud's client, over Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrainCloud.JsonFx.Json
{
    /// <summary>
    /// Reads JSON into plain objects the way the callers expect of JsonFx: objects become
    /// <c>Dictionary&lt;string, object&gt;</c>, whole numbers <c>int</c> (or <c>long</c> when too big), other numbers
    /// <c>double</c>, and arrays typed arrays when every element has the same type (<c>Dictionary&lt;string, object&gt;[]</c>,
    /// <c>int[]</c>, <c>string[]</c>…), <c>object[]</c> otherwise.
    /// </summary>
    public static class JsonReader
    {
        public static object Deserialize(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            return ToPlain(JsonConvert.DeserializeObject<JToken>(json, settings));
        }

        public static T Deserialize<T>(string json)
        {
            object plain = Deserialize(json);
            if (plain == null || plain is T)
            {
                return (T)plain;
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        internal static object ToPlain(JToken token)
        {
            switch (token)
            {
                case null:
                    return null;
                case JObject obj:
                    var map = new Dictionary<string, object>();
                    foreach (JProperty property in obj.Properties())
                    {
                        map[property.Name] = ToPlain(property.Value);
                    }
                    return map;
                case JArray array:
                    return ToArray(array.Select(ToPlain).ToList());
                case JValue value:
                    switch (value.Type)
                    {
                        case JTokenType.Integer:
                            long whole = Convert.ToInt64(value.Value);
                            return whole >= int.MinValue && whole <= int.MaxValue ? (int)whole : (object)whole;
                        case JTokenType.Float:
                            return Convert.ToDouble(value.Value);
                        case JTokenType.Null:
                        case JTokenType.Undefined:
                            return null;
                        default:
                            return value.Value;
                    }
                default:
                    return token.ToString();
            }
        }

        private static Array ToArray(List<object> items)
        {
            Type type = items.Count > 0 && items[0] != null ? items[0].GetType() : null;
            if (type == null || items.Any(item => item == null || item.GetType() != type))
            {
                return items.ToArray();
            }
            Array typed = Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                typed.SetValue(items[i], i);
            }
            return typed;
        }
    }

    /// <summary>Writes objects (dictionaries, lists, the game's data structs) as JSON.</summary>
    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
