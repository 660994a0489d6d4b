// Stand-in for Unity's player loop: the host side of the engine. The program (examples/Player) or a test registers
// scenes and assets by the names the game asks for, loads the first scene and runs frames; this class calls the
// MonoBehaviour messages, resumes coroutines, fires invokes and destroys objects at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Length of one frame of the loop, in seconds.</summary>
        public const float FrameTime = 1f / 60f;

        internal const BindingFlags MessageFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> liveObjects = new List<GameObject>();
        private static readonly HashSet<Component> awakened = new HashSet<Component>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly HashSet<Component> enabledCalled = new HashSet<Component>();
        private static List<Component> pendingAwake = new List<Component>();
        private static readonly HashSet<Component> pendingAwakeSet = new HashSet<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Awaitable> awaitables = new List<Awaitable>();
        private static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<string> sceneOrder = new List<string>();
        private static readonly List<Scene> loadedScenes = new List<Scene>();
        private static readonly Dictionary<string, Func<object>> assetFactories = new Dictionary<string, Func<object>>();
        private static readonly Dictionary<string, object> assetCache = new Dictionary<string, object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static int loadingDepth;
        private static int nextSceneHandle = 1;
        private static bool inEndOfFrame;

        internal static bool BuildingAsset;
        internal static Scene SceneForNewObjects;
        internal static float LevelLoadTime;

        /// <summary>The scene that new objects go into and that SceneManager reports as active.</summary>
        public static Scene ActiveScene { get; internal set; }

        /// <summary>Raised after a scene is built and its objects are awake (SceneManager.sceneLoaded hooks here).</summary>
        public static event Action<Scene, bool> SceneLoaded;

        /// <summary>Raised after a scene's objects are destroyed.</summary>
        public static event Action<Scene> SceneUnloaded;

        /// <summary>Raised at the start of each frame, after Time advanced (modules update input and pending operations here).
        /// Module hooks stay across Reset.</summary>
        public static event Action FrameStarted;

        /// <summary>Raised at the very end of each frame, after destruction.</summary>
        public static event Action FrameEnded;

        /// <summary>Raised by Reset, for modules to forget their state.</summary>
        public static event Action Resetting;

        /// <summary>Set by Application.Quit; the host stops running frames.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Exceptions that the game's code threw (its messages, coroutines, event and callback handlers): Unity
        /// logs them and goes on, so does the loop; each one logged (Debug.LogException) counts.</summary>
        public static int ExceptionCount { get; internal set; }

        // ----- registration by the host -----

        /// <summary>Registers the builder of a scene: it creates the scene's objects with their references set.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                sceneOrder.Add(name);
            }
            sceneBuilders[name] = build;
        }

        public static bool HasScene(string name) => name != null && sceneBuilders.ContainsKey(SceneKey(name));

        internal static int SceneBuildIndex(string name) => name == null ? -1 : sceneOrder.IndexOf(SceneKey(name));

        internal static string SceneNameAt(int buildIndex) => buildIndex >= 0 && buildIndex < sceneOrder.Count ? sceneOrder[buildIndex] : null;

        private static string SceneKey(string name)
        {
            if (sceneBuilders.ContainsKey(name))
            {
                return name;
            }
            string shortName = System.IO.Path.GetFileNameWithoutExtension(name);
            return sceneBuilders.ContainsKey(shortName) ? shortName : name;
        }

        /// <summary>Registers an asset (prefab, ScriptableObject, TextAsset…) under the key that the game loads it by.
        /// GameObjects that the factory creates are prefab assets: templates that get no messages until instantiated.</summary>
        public static void RegisterAsset(string key, Func<object> factory)
        {
            assetFactories[key] = factory;
            assetCache.Remove(key);
        }

        public static bool HasAsset(string key) => key != null && assetFactories.ContainsKey(key);

        public static IEnumerable<string> AssetKeys => assetFactories.Keys;

        /// <summary>The asset registered under the key, created on first use; null when nothing is registered.</summary>
        public static object LoadAsset(string key)
        {
            if (key == null)
            {
                return null;
            }
            if (assetCache.TryGetValue(key, out object cached) && !(cached is Object o && !o))
            {
                return cached;
            }
            if (!assetFactories.TryGetValue(key, out Func<object> factory))
            {
                return null;
            }
            object asset = BuildAsset(factory);
            assetCache[key] = asset;
            return asset;
        }

        /// <summary>Runs a builder with new GameObjects made as prefab assets (not in a scene, no messages).</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            bool previous = BuildingAsset;
            BuildingAsset = true;
            try
            {
                return build();
            }
            finally
            {
                BuildingAsset = previous;
            }
        }

        // ----- scenes -----

        /// <summary>Builds a registered scene. Single mode destroys the objects of the other loaded scenes first
        /// (but those marked DontDestroyOnLoad). Awake and OnEnable run once the whole scene is built.</summary>
        public static Scene LoadScene(string name, bool additive)
        {
            string key = SceneKey(name);
            if (!sceneBuilders.TryGetValue(key, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return default;
            }
            if (!additive)
            {
                foreach (Scene s in loadedScenes.ToArray())
                {
                    UnloadScene(s);
                }
            }
            Scene scene = new Scene(nextSceneHandle++, key);
            loadedScenes.Add(scene);
            if (!additive || !ActiveScene.IsValid())
            {
                ActiveScene = scene;
                LevelLoadTime = Time.time;
            }
            Scene previous = SceneForNewObjects;
            SceneForNewObjects = scene;
            System.Threading.SynchronizationContext previousContext = EngineSynchronizationContext.Instance.Enter();
            BeginLoad();
            try
            {
                build();
            }
            finally
            {
                SceneForNewObjects = ActiveScene.IsValid() ? ActiveScene : previous;
                EndLoad();
                EngineSynchronizationContext.Exit(previousContext);
            }
            SceneLoaded?.Invoke(scene, additive);
            return scene;
        }

        public static void UnloadScene(Scene scene)
        {
            foreach (GameObject go in LiveGameObjects().Where(g => g.transform.parent == null && g.scene == scene))
            {
                go.DestroyNow();
            }
            loadedScenes.Remove(scene);
            if (ActiveScene == scene)
            {
                ActiveScene = loadedScenes.Count > 0 ? loadedScenes[0] : default;
                SceneForNewObjects = ActiveScene;
            }
            SceneUnloaded?.Invoke(scene);
        }

        internal static bool IsSceneLoaded(Scene scene) => loadedScenes.Contains(scene);

        public static IReadOnlyList<Scene> LoadedScenes => loadedScenes;

        public static Scene GetLoadedScene(string name) => loadedScenes.FirstOrDefault(s => s.name == SceneKey(name));

        // ----- the frame loop -----

        /// <summary>Runs one frame: Start, FixedUpdate, Update, invokes, coroutines, LateUpdate, end of frame, destruction.</summary>
        public static void Frame()
        {
            System.Threading.SynchronizationContext previous = EngineSynchronizationContext.Instance.Enter();
            try
            {
                RunFrame();
            }
            finally
            {
                EngineSynchronizationContext.Exit(previous);
            }
        }

        private static void RunFrame()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            FrameStarted?.Invoke();

            RunStarts();
            foreach (MonoBehaviour mb in UpdatableBehaviours())
            {
                CallIfUpdatable(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in UpdatableBehaviours())
            {
                CallIfUpdatable(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            RunAwaitables();
            EngineSynchronizationContext.Instance.RunPosted();
            StepAnimation(Time.deltaTime);
            foreach (MonoBehaviour mb in UpdatableBehaviours())
            {
                CallIfUpdatable(mb, "LateUpdate");
            }
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            RunDestroyQueue();
            FrameEnded?.Invoke();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs frames until the condition holds; false when it did not within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 6000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                if (QuitRequested)
                {
                    return false;
                }
                Frame();
            }
            return condition();
        }

        /// <summary>Runs frames for the given span of game time.</summary>
        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / FrameTime));

        /// <summary>Forgets every object, scene, asset and time: a new start, for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                go.destroyed = true;
            }
            liveObjects.Clear();
            awakened.Clear();
            started.Clear();
            enabledCalled.Clear();
            pendingAwake.Clear();
            pendingAwakeSet.Clear();
            coroutines.Clear();
            invokes.Clear();
            awaitables.Clear();
            EngineSynchronizationContext.Instance.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            sceneOrder.Clear();
            loadedScenes.Clear();
            assetFactories.Clear();
            assetCache.Clear();
            loadingDepth = 0;
            BuildingAsset = false;
            SceneForNewObjects = default;
            ActiveScene = default;
            SceneLoaded = null;
            SceneUnloaded = null;
            QuitRequested = false;
            ExceptionCount = 0;
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            LevelLoadTime = 0f;
            Application.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            Resources.Reset();
            Resetting?.Invoke();
        }

        // ----- object registry -----

        internal static void Register(GameObject go) => liveObjects.Add(go);

        internal static void Unregister(GameObject go) => liveObjects.Remove(go);

        /// <summary>Every live (non-asset, not destroyed) GameObject, in creation order.</summary>
        public static List<GameObject> LiveGameObjects() => liveObjects.Where(g => !g.destroyed).ToList();

        internal static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);

        // ----- lifecycle -----

        /// <summary>Defers Awake/OnEnable of the objects created until the matching EndLoad (scene build, Instantiate),
        /// which calls them in execution order, then creation order.</summary>
        internal static void BeginLoad() => loadingDepth++;

        internal static void EndLoad()
        {
            loadingDepth--;
            if (loadingDepth > 0)
            {
                return;
            }
            while (pendingAwake.Count > 0)
            {
                List<Component> batch = pendingAwake;
                pendingAwake = new List<Component>();
                foreach (Component c in batch)
                {
                    pendingAwakeSet.Remove(c);
                }
                foreach (Component c in batch.OrderBy(c => ExecutionOrder(c.GetType())))
                {
                    if (!c.destroyed && c.gameObject.activeInHierarchy)
                    {
                        AwakeAndEnable(c);
                    }
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (loadingDepth > 0)
            {
                pendingAwake.Add(c);
                pendingAwakeSet.Add(c);
                return;
            }
            if (c.gameObject.activeInHierarchy)
            {
                AwakeAndEnable(c);
            }
        }

        private static void AwakeAndEnable(Component c)
        {
            if (!awakened.Contains(c))
            {
                awakened.Add(c);
                CallMessage(c, "Awake");
            }
            if (!c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
            {
                EnableBehaviour(b);
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool isActive)
        {
            List<Component> order = new List<Component>();
            CollectActiveSubtree(go.transform, order);
            foreach (Component c in order)
            {
                if (c.destroyed || pendingAwakeSet.Contains(c))
                {
                    continue;
                }
                if (isActive)
                {
                    if (c.gameObject.activeInHierarchy)
                    {
                        AwakeAndEnable(c);
                    }
                }
                else
                {
                    DisableBehaviour(c);
                    if (c is MonoBehaviour mb)
                    {
                        StopAllCoroutines(mb);
                    }
                }
            }
        }

        private static void CollectActiveSubtree(Transform t, List<Component> order)
        {
            order.AddRange(t.gameObject.components);
            foreach (Transform child in t.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    CollectActiveSubtree(child, order);
                }
            }
        }

        internal static void EnableBehaviour(Component c)
        {
            if (!awakened.Contains(c))
            {
                AwakeAndEnable(c);
                return;
            }
            if (c is Behaviour && enabledCalled.Add(c))
            {
                CallMessage(c, "OnEnable");
            }
        }

        internal static void DisableBehaviour(Component c)
        {
            if (enabledCalled.Remove(c))
            {
                CallMessage(c, "OnDisable");
            }
        }

        internal static void CallDestroyMessage(Component c)
        {
            StopAllCoroutines(c as MonoBehaviour);
            invokes.RemoveAll(i => i.owner == c);
            if (awakened.Remove(c))
            {
                CallMessage(c, "OnDestroy");
            }
            started.Remove(c);
        }

        /// <summary>Advances the animators and particle systems of active objects (after Update, before LateUpdate).</summary>
        private static void StepAnimation(float deltaTime)
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Animator animator)
                    {
                        animator.StepFrame(deltaTime);
                    }
                    else if (c is ParticleSystem particles)
                    {
                        particles.StepFrame(deltaTime);
                    }
                }
            }
        }

        private static readonly Dictionary<Type, int> executionOrders = new Dictionary<Type, int>();

        /// <summary>A script's place in the loop from [DefaultExecutionOrder]: lower first, 0 by default.</summary>
        private static int ExecutionOrder(Type type)
        {
            if (!executionOrders.TryGetValue(type, out int order))
            {
                order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
                executionOrders[type] = order;
            }
            return order;
        }

        /// <summary>The behaviours of active objects, in execution order, then creation order.</summary>
        private static IEnumerable<MonoBehaviour> UpdatableBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list.OrderBy(mb => ExecutionOrder(mb.GetType())).ToList();
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in UpdatableBehaviours())
            {
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && awakened.Contains(mb) && started.Add(mb))
                {
                    CallMessage(mb, "Start");
                }
            }
        }

        private static void CallIfUpdatable(MonoBehaviour mb, string message)
        {
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && started.Contains(mb))
            {
                CallMessage(mb, message);
            }
        }

        /// <summary>Calls a message method (public or not, declared here or in a base) if the type has one.</summary>
        public static void CallMessage(object target, string message, object argument = null)
        {
            MethodInfo m = FindMessage(target.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine && target is MonoBehaviour mb && (message == "Start" || message == "OnEnable"))
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (methodCache.TryGetValue((type, message), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(MessageFlags | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
            }
            methodCache[(type, message)] = found;
            return found;
        }

        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    CallMessage(c, methodName, value);
                }
            }
        }

        // ----- destruction -----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is GameObject go && go.isAsset || obj is Component c && c.gameObject != null && c.gameObject.isAsset || obj is ScriptableObject)
            {
                obj.DestroyNow();
                return;
            }
            destroyQueue.Add((obj, Time.time + delay));
        }

        private static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time + 1e-6f).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time + 1e-6f);
            foreach (var (target, _) in due)
            {
                if (target)
                {
                    target.DestroyNow();
                }
            }
        }

        // ----- coroutines -----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co != null)
            {
                Finish(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && c.routine == routine).ToArray())
            {
                Finish(co);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            if (owner == null)
            {
                return;
            }
            foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray())
            {
                Finish(co);
            }
        }

        private static void Finish(Coroutine co)
        {
            co.finished = true;
            coroutines.Remove(co);
            if (co.waitingOn is Coroutine child && child.owner == null)
            {
                Finish(child);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || (co.waitingOn is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (IsWaiting(co))
                {
                    continue;
                }
                Step(co);
            }
        }

        private static bool IsWaiting(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time + 1e-6f < co.resumeTime;
                case Coroutine child:
                    return !child.finished;
                case AsyncOperation op:
                    return !op.isDone;
                default:
                    return false;
            }
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.finished)
            {
                Finish(co);
                return;
            }
            object yielded = co.routine.Current;
            co.waitingOn = yielded;
            switch (yielded)
            {
                case WaitForSeconds wait:
                    co.resumeTime = Time.time + wait.seconds;
                    break;
                case IEnumerator nested:
                    // A yielded IEnumerator (custom yield instructions, operation handles) runs as a nested coroutine.
                    Coroutine child = new Coroutine { routine = nested, owner = null };
                    coroutines.Add(child);
                    co.waitingOn = child;
                    Step(child);
                    break;
            }
        }

        internal static void ReportException(Exception e)
        {
            Debug.LogException(e);
        }

        // ----- awaitables -----

        internal static void AddAwaitable(Awaitable a) => awaitables.Add(a);

        private static void RunAwaitables()
        {
            foreach (Awaitable a in awaitables.Where(a => a.resumeTime <= Time.time + 1e-6f).ToArray())
            {
                awaitables.Remove(a);
                try
                {
                    a.Finish();
                }
                catch (Exception e)
                {
                    ReportException(e);
                }
            }
        }

        // ----- invokes -----

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeatRate;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = methodName, time = Time.time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName) => invokes.RemoveAll(i => i.owner == owner && (methodName == null || i.method == methodName));

        internal static bool IsInvoking(MonoBehaviour owner, string methodName) => invokes.Any(i => i.owner == owner && (methodName == null || i.method == methodName));

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.time > Time.time + 1e-6f || !invokes.Contains(entry))
                {
                    continue;
                }
                if (entry.repeatRate > 0f)
                {
                    entry.time += entry.repeatRate;
                }
                else
                {
                    invokes.Remove(entry);
                }
                if (entry.owner)
                {
                    CallMessage(entry.owner, entry.method);
                }
            }
        }
    }
}
