// Stand-in for UnityEngine.GameObject: components, active state, hierarchy lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        private bool activeSelfValue = true;

        /// <summary>True for a prefab asset (a template that Instantiate clones): it gets no messages and is not found.</summary>
        internal bool isAsset;

        internal Scene sceneValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = EngineHost.BuildingAsset;
            sceneValue = isAsset ? default : EngineHost.SceneForNewObjects;
            AddComponentInternal(typeof(Transform));
            if (!isAsset)
            {
                EngineHost.Register(this);
            }
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool isStatic { get; set; }

        public Scene scene
        {
            get => transform.root.gameObject.sceneValue;
            set => sceneValue = value;
        }

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        internal void SetActiveSilently(bool value) => activeSelfValue = value;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive && !isAsset)
            {
                EngineHost.HierarchyActiveChanged(this, isActive);
            }
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return AddTransform(componentType);
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && !required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component c = AddComponentInternal(componentType);
            if (!isAsset)
            {
                EngineHost.ComponentAdded(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A GameObject has one transform: adding a RectTransform replaces the plain Transform (keeping
        /// parent, children and local values); adding one it already has returns it.</summary>
        private Component AddTransform(Type transformType)
        {
            Transform current = transform;
            if (transformType.IsInstanceOfType(current))
            {
                return current;
            }
            if (!current.GetType().IsAssignableFrom(transformType))
            {
                Debug.LogError("Can't add component '" + transformType.Name + "' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            return ReplaceTransform(transformType);
        }

        internal Transform ReplaceTransform(Type transformType)
        {
            Transform old = transform;
            Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
            replacement.gameObjectValue = this;
            replacement.name = name;
            components[0] = replacement;
            replacement.TakePlaceOf(old);
            old.destroyed = true;
            return replacement;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null && !(component is Object o && !o);
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            CollectInChildren(transform, includeInactive, results);
            return results.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(transform, includeInactive, results);
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> results)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeInHierarchy))
            {
                return;
            }
            results.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children.ToArray())
            {
                CollectInChildren(child, includeInactive, results);
            }
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> results = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    results.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return results.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in EngineHost.LiveGameObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]))
                {
                    Transform found = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1)
                    {
                        return root;
                    }
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            return EngineHost.LiveGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag) => EngineHost.LiveGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.LiveGameObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public void SendMessage(string methodName, object value = null) => EngineHost.SendMessage(this, methodName, value);

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            if (wasActive && !isAsset)
            {
                foreach (Component c in components.ToArray())
                {
                    EngineHost.DisableBehaviour(c);
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (!isAsset)
                {
                    EngineHost.CallDestroyMessage(c);
                }
                c.destroyed = true;
            }
            transform.DetachFromParent();
            destroyed = true;
            EngineHost.Unregister(this);
        }
    }
}
