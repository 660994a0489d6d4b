// The listeners that Unity's inspector wires on a prefab (a button's event, an entity view's OnEntityInstantiated) are
// serialized with it, so every instance of the prefab has them. The stand-in's events keep run-time listeners only,
// which Instantiate does not copy; a PersistentCalls component keeps such wiring as data (Instantiate copies it and
// points its references at the copy) and adds the listeners when it awakes.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player.Match
{
    public class PersistentCalls : MonoBehaviour
    {
        [Serializable]
        public class Call
        {
            public Object Owner;
            public string Event;
            public Object Target;
            public string Method;
        }

        public List<Call> Calls = new List<Call>();

        /// <summary>Wires owner's event (a UnityEvent field, or a delegate field, by name) to target's method, on the root's
        /// PersistentCalls (made when missing).</summary>
        public static void Wire(GameObject root, Object owner, string eventName, Object target, string method)
        {
            PersistentCalls calls = root.GetComponent<PersistentCalls>() ?? root.AddComponent<PersistentCalls>();
            calls.Calls.Add(new Call { Owner = owner, Event = eventName, Target = target, Method = method });
        }

        private void Awake()
        {
            foreach (Call call in Calls)
            {
                FieldInfo field = FindField(call.Owner.GetType(), call.Event);
                object value = field.GetValue(call.Owner);
                MethodInfo addListener = value?.GetType().GetMethod("AddListener");
                if (addListener != null)
                {
                    Type listenerType = addListener.GetParameters()[0].ParameterType;
                    addListener.Invoke(value, new object[] { Delegate.CreateDelegate(listenerType, call.Target, call.Method) });
                }
                else
                {
                    field.SetValue(call.Owner, Delegate.Combine((Delegate)value, Delegate.CreateDelegate(field.FieldType, call.Target, call.Method)));
                }
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
