// Stand-in for what Unity's serializer gives the fields of a loaded scene object or asset: a serialized string, list,
// array or [Serializable] class is never null ("" or empty, or a new instance), however the class declares it.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class SerializedDefaults
    {
        /// <summary>Gives the null serialized fields (public or [SerializeField]) of an object the values that Unity's
        /// serializer gives them: "" for a string, an empty list or array, a new instance of a [Serializable] class.</summary>
        public static void Fill(object target) => Fill(target, target.GetType(), 0);

        private static void Fill(object target, Type type, int depth)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || !field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    object value = field.GetValue(target);
                    Type fieldType = field.FieldType;
                    if (value == null)
                    {
                        value = fieldType == typeof(string) ? "" : fieldType.IsArray ? Array.CreateInstance(fieldType.GetElementType(), 0) : IsSerializableClass(fieldType) ? Activator.CreateInstance(fieldType) : null;
                        field.SetValue(target, value);
                    }
                    if (value != null && depth < 7 && IsSerializableClass(fieldType) && !(value is IList))
                    {
                        Fill(value, fieldType, depth + 1);
                    }
                }
            }
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                && type.GetConstructor(Type.EmptyTypes) != null;
        }
    }
}
