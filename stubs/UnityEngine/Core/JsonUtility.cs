// Stand-in for UnityEngine.JsonUtility, through Newtonsoft.Json with Unity's rules: the public and [SerializeField]
// fields of the object and its bases, no properties; fields of a class type only if that class is [Serializable];
// no dictionaries, delegates or [NonSerialized] fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
        };

        /// <summary>The settings of the asset files (AssetFiles): the same fields, and references to other assets too.</summary>
        internal static readonly JsonSerializerSettings AssetSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver { references = true },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Error,
            Converters = { new AssetFiles.ReferenceConverter() },
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
            {
                return;
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }

        private sealed class UnityFieldResolver : DefaultContractResolver
        {
            internal bool references;

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                Stack<Type> chain = new Stack<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    chain.Push(t);
                }
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerialized(f))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            private bool IsSerialized(FieldInfo f)
            {
                if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    return false;
                }
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                {
                    return false;
                }
                return IsSerializableType(f.FieldType);
            }

            private bool IsSerializableType(Type type)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || references && typeof(Object).IsAssignableFrom(type))
                {
                    return true;
                }
                if (typeof(Delegate).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type) || typeof(Object).IsAssignableFrom(type))
                {
                    return false;
                }
                if (type.IsArray)
                {
                    return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsSerializableType(type.GetGenericArguments()[0]);
                }
                if (type.Assembly == typeof(Object).Assembly && type.IsValueType)
                {
                    return true;
                }
                return !type.IsAbstract && !type.IsGenericTypeDefinition && type.IsDefined(typeof(SerializableAttribute), false);
            }
        }
    }
}
