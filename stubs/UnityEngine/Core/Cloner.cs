// Stand-in for what Unity's Instantiate does: copy an object's serialized data, cloning a whole GameObject
// hierarchy and pointing references inside the copy at the copy's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                return CloneAsset(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            EngineHost.BeginLoad();
            GameObject clone;
            try
            {
                bool previous = EngineHost.BuildingAsset;
                EngineHost.BuildingAsset = false;
                clone = CloneHierarchy(sourceGo, map);
                EngineHost.BuildingAsset = previous;
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map, true);
                    }
                }
                clone.name = sourceGo.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null)
                {
                    t.SetParent(parent, worldPositionStays);
                }
                if (position.HasValue)
                {
                    t.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    t.rotation = rotation.Value;
                }
            }
            finally
            {
                EngineHost.EndLoad();
            }
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActiveSilently(source.activeSelf);
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            Transform st = source.transform;
            Transform ct = st.GetType() == typeof(Transform) ? clone.transform : clone.ReplaceTransform(st.GetType());
            map[st] = ct;
            CopyFields(st, ct, map, true);
            if (!(st is RectTransform))
            {
                // A RectTransform's position is its copied anchored values; a plain one keeps its local position.
                ct.localPosition = st.localPosition;
            }
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed)
                {
                    continue;
                }
                Component cc = clone.AddComponentInternal(c.GetType());
                map[c] = cc;
                EngineHost.ComponentAdded(cc);
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParent(ct, false);
            }
            return clone;
        }

        private static Object CloneAsset(Object original)
        {
            Object clone = (Object)CreateInstance(original.GetType());
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance) { [original] = clone };
            CopyFields(original, clone, map, true);
            clone.name = original.name + "(Clone)";
            if (clone is ScriptableObject)
            {
                EngineHost.CallMessage(clone, "Awake");
                EngineHost.CallMessage(clone, "OnEnable");
            }
            return clone;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>Copies the serialized fields (engine stand-ins: all their state) from one object to another.</summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool top, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Transform) && top)
                {
                    continue;
                }
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || !(engine ? !f.IsDefined(typeof(NonSerializedAttribute), false) || f.FieldType.IsValueType : IsSerialized(f)))
                    {
                        continue;
                    }
                    if (!engine && !IsSerializableType(f.FieldType, f))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsStatic)
            {
                return false;
            }
            return f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeReference");
        }

        private static bool IsSerializableType(Type type, FieldInfo f)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), null);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(type.GetGenericArguments()[0], null);
            }
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (f != null && f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeReference"))
            {
                return true;
            }
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !typeof(IDictionary).IsAssignableFrom(type);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case string _:
                    return value;
                case Object obj:
                    return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                case Delegate _:
                    return null;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (depth > 10)
            {
                return type.IsValueType ? value : null;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsValueType)
            {
                if (!HasReferenceFields(type))
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(type);
                CopyAllFields(value, boxed, map, depth + 1);
                return boxed;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            object instance = CreateInstance(type);
            CopyFields(value, instance, map, false, depth + 1);
            return instance;
        }

        private static void CopyAllFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        private static readonly Dictionary<Type, bool> referenceFieldCache = new Dictionary<Type, bool>();

        private static bool HasReferenceFields(Type type)
        {
            if (!referenceFieldCache.TryGetValue(type, out bool has))
            {
                referenceFieldCache[type] = false;
                has = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Any(f => !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && !f.FieldType.IsPointer && (!f.FieldType.IsValueType || HasReferenceFields(f.FieldType)));
                referenceFieldCache[type] = has;
            }
            return has;
        }
    }
}
