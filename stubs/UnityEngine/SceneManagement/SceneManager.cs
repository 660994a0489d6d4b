// Stand-in for UnityEngine.SceneManagement.SceneManager: loads the scenes that the host registered with EngineHost.
// LoadScene builds the scene when the next frame starts, LoadSceneAsync over the next frame(s) (waiting while
// allowSceneActivation is false); sceneLoaded/sceneUnloaded/activeSceneChanged follow EngineHost's scene events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public enum LocalPhysicsMode
    {
        None,
        Physics2D,
        Physics3D,
    }

    public enum UnloadSceneOptions
    {
        None,
        UnloadAllEmbeddedSceneObjects,
    }

    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode;

        public LocalPhysicsMode localPhysicsMode;

        public LoadSceneParameters(LoadSceneMode mode)
        {
            loadSceneMode = mode;
            localPhysicsMode = LocalPhysicsMode.None;
        }

        public LoadSceneParameters(LoadSceneMode mode, LocalPhysicsMode physicsMode)
        {
            loadSceneMode = mode;
            localPhysicsMode = physicsMode;
        }
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            internal string name;
            internal bool additive;
            internal AsyncOperation operation;
            internal Scene unload;
        }

        private static readonly List<PendingLoad> pending = new List<PendingLoad>();
        private static Scene lastActive;

        static SceneManager()
        {
            EngineHost.FrameStarted += Update;
            EngineHost.Resetting += Hook;
            Hook();
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => EngineHost.LoadedScenes.Count;

        public static int loadedSceneCount => EngineHost.LoadedScenes.Count;

        public static int sceneCountInBuildSettings
        {
            get
            {
                int count = 0;
                while (EngineHost.SceneNameAt(count) != null)
                {
                    count++;
                }
                return count;
            }
        }

        public static Scene GetActiveScene() => EngineHost.ActiveScene;

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || !scene.isLoaded)
            {
                throw new ArgumentException("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded and therefore cannot be set active");
            }
            EngineHost.ActiveScene = scene;
            EngineHost.SceneForNewObjects = scene;
            CheckActiveChanged();
            return true;
        }

        public static Scene GetSceneAt(int index) => EngineHost.LoadedScenes[index];

        public static Scene GetSceneByName(string name) => EngineHost.GetLoadedScene(name);

        public static Scene GetSceneByPath(string scenePath) => EngineHost.LoadedScenes.FirstOrDefault(s => s.path == scenePath || s.name == scenePath);

        public static Scene GetSceneByBuildIndex(int buildIndex) => GetSceneByName(EngineHost.SceneNameAt(buildIndex) ?? "");

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneName, mode);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(NameAt(sceneBuildIndex), mode);

        public static Scene LoadScene(string sceneName, LoadSceneParameters parameters)
        {
            Queue(sceneName, parameters.loadSceneMode);
            return default;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(NameAt(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters) => Queue(sceneName, parameters.loadSceneMode);

        public static AsyncOperation UnloadSceneAsync(Scene scene) => QueueUnload(scene);

        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options) => QueueUnload(scene);

        public static AsyncOperation UnloadSceneAsync(string sceneName) => QueueUnload(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => QueueUnload(GetSceneByBuildIndex(sceneBuildIndex));

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null)
            {
                throw new ArgumentException("Gameobject is not a root in a scene");
            }
            go.sceneValue = scene;
        }

        private static string NameAt(int buildIndex) => EngineHost.SceneNameAt(buildIndex) ?? "#" + buildIndex;

        private static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            pending.Add(new PendingLoad { name = sceneName, additive = mode == LoadSceneMode.Additive, operation = operation });
            return operation;
        }

        private static AsyncOperation QueueUnload(Scene scene)
        {
            if (!scene.IsValid() || !scene.isLoaded)
            {
                throw new ArgumentException("Scene to unload is invalid");
            }
            AsyncOperation operation = new AsyncOperation();
            pending.Add(new PendingLoad { unload = scene, operation = operation });
            return operation;
        }

        /// <summary>At the start of a frame: loads whose activation is allowed are built, unloads done.</summary>
        private static void Update()
        {
            foreach (PendingLoad load in pending.ToArray())
            {
                AsyncOperation op = load.operation;
                if (load.unload.IsValid())
                {
                    pending.Remove(load);
                    if (load.unload.isLoaded)
                    {
                        EngineHost.UnloadScene(load.unload);
                    }
                    op.Complete();
                    continue;
                }
                op.progress = 0.9f;
                if (!op.allowSceneActivation)
                {
                    continue;
                }
                pending.Remove(load);
                EngineHost.LoadScene(load.name, load.additive);
                op.Complete();
            }
        }

        private static void Hook()
        {
            pending.Clear();
            lastActive = default;
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            EngineHost.SceneLoaded += (scene, additive) =>
            {
                sceneLoaded?.Invoke(scene, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
                CheckActiveChanged();
            };
            EngineHost.SceneUnloaded += scene =>
            {
                sceneUnloaded?.Invoke(scene);
                CheckActiveChanged();
            };
        }

        private static void CheckActiveChanged()
        {
            Scene active = EngineHost.ActiveScene;
            if (active != lastActive)
            {
                Scene previous = lastActive;
                lastActive = active;
                activeSceneChanged?.Invoke(previous, active);
            }
        }
    }
}
