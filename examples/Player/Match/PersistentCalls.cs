// The listeners that Unity's inspector wires on a prefab (a button's event, an entity view's OnEntityInstantiated) are
// serialized with it, so every instance of the prefab has them. The stand-in's events keep run-time listeners only,
// which Instantiate does not copy; a PersistentCalls component keeps such wiring as data (Instantiate copies it and
// points its references at the copy) and adds the listeners when it awakes.
// A method without parameters can listen to an event with arguments, as in the inspector.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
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
                    addListener.Invoke(value, new object[] { Listener(listenerType, call) });
                }
                else
                {
                    field.SetValue(call.Owner, Delegate.Combine((Delegate)value, Listener(field.FieldType, call)));
                }
            }
        }

        /// <summary>A listener of the event's type that calls the target's method; a method without parameters is called
        /// without the event's arguments, as the inspector lets an event call it.</summary>
        private static Delegate Listener(Type type, Call call)
        {
            Delegate listener = Delegate.CreateDelegate(type, call.Target, call.Method, false, false);
            if (listener != null)
            {
                return listener;
            }
            ParameterExpression[] arguments = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            return Expression.Lambda(type, Expression.Call(Expression.Constant(call.Target), call.Method, null), arguments).Compile();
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
