// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components on a GameObject and the script base.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject => gameObjectValue;

        public Transform transform => gameObjectValue?.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObjectValue != null ? gameObjectValue.name : base.name;
            set
            {
                if (gameObjectValue != null)
                {
                    gameObjectValue.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObject.GetComponentsInChildren(includeInactive, results);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        public T GetComponentInParent<T>(bool includeInactive) => gameObject.GetComponentInParent<T>(includeInactive);

        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (this is Transform)
            {
                gameObject.DestroyNow();
                return;
            }
            if (!gameObject.isAsset)
            {
                if (gameObject.activeInHierarchy)
                {
                    EngineHost.DisableBehaviour(this);
                }
                EngineHost.CallDestroyMessage(this);
            }
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public partial class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        EngineHost.EnableBehaviour(this);
                    }
                    else
                    {
                        EngineHost.DisableBehaviour(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObject != null && gameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, EngineHost.MessageFlags, null, Type.EmptyTypes, null).Invoke(this, null));

        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutine(this, routine);

        public void StopAllCoroutines() => EngineHost.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.Invoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);

        public bool IsInvoking() => EngineHost.IsInvoking(this, null);

        public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
