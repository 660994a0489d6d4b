// The contents of the scenes and prefabs that the start path loads, built in code and registered by name.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene("Init", () => { new GameObject("Init"); });
        }
    }
}
