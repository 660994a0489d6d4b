// Stand-in for UnityEngine.SceneManagement.Scene: a loaded scene's handle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene : IEquatable<Scene>
    {
        internal int handleValue;

        internal string nameValue;

        internal Scene(int handle, string name)
        {
            handleValue = handle;
            nameValue = name;
        }

        internal static readonly Scene DontDestroyOnLoadScene = new Scene(-1, "DontDestroyOnLoad");

        public string name => nameValue;

        public string path => nameValue == null ? null : "Assets/Scenes/" + nameValue + ".unity";

        public int handle => handleValue;

        public int buildIndex => EngineHost.SceneBuildIndex(nameValue);

        public bool IsValid() => handleValue != 0;

        public bool isLoaded => EngineHost.IsSceneLoaded(this);

        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            Scene self = this;
            return EngineHost.LiveGameObjects().Where(g => g.transform.parent == null && g.scene == self).ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public static bool operator ==(Scene a, Scene b) => a.handleValue == b.handleValue;
        public static bool operator !=(Scene a, Scene b) => a.handleValue != b.handleValue;
        public bool Equals(Scene other) => handleValue == other.handleValue;
        public override bool Equals(object obj) => obj is Scene s && Equals(s);
        public override int GetHashCode() => handleValue;
    }
}
