// The contents of the scenes and prefabs that the game loads by name, built in code, and the game's data files.
//
// How an area's contents join (no one edits this file):
// - Each area keeps its contents in files of its own under examples/Player/<Area>/, in namespace Player.<Area>. Any
//   class there with a `public static void Register()` is found by reflection and called once a start (the Start
//   area's first, then the others by full name).
// - Register() registers whole scenes and prefabs with Scenes.Scene(name, build) and Scenes.Prefab(key, build): `build`
//   creates the root object with its children, components and references, and returns the root. Scene names are the
//   file names the code asks for ("Init", "MainMenu", "Transition", "MetroStage"); prefab keys are the Addressables /
//   Resources keys the code loads ("Assets/Prefabs/Managers/GameManager.prefab").
// - To add to a scene or prefab that another area registers (a main-menu screen to "MainMenu", a manager's part to
//   the GameManager prefab), call Scenes.Extend(name, root => …) in Register(): it runs after that scene's or prefab's
//   builder, with its root object (find what you join to with root.GetComponentInChildren<T>(true)).
// - Shared names: Scenes.GameManagerPrefab, Scenes.MainMenuScene; small UI builders are in Build.cs.
// - The game's data (ScriptableObject instances) is not built here: it ships in the main tree as *.asset.json files,
//   registered under their keys by AssetFiles.RegisterAll (format in stubs/UnityEngine/Core/AssetFiles.cs). A data
//   file refers to a prefab registered here by { "guid": "<prefab key>" }, and code here loads data by its key with
//   Scenes.Data<T>(key). A HashString is written as Unity serializes it: { "Value": "Metro", "Hash": <HashString.StringToHash
//   of the value> }; an enum by its name; a missing Sprite as any key ({ "guid": "IconDefault" }: a blank placeholder).
// - Components made with Build.Add/With/Ui get their serialized fields as a scene file gives them (Build.Serialized).
// - The FMOD banks' events that a scene plays are registered in Register() with
//   FMODUnity.RuntimeManager.RegisterEvent(bank, "event:/…") (see Start/AudioBanks.cs for the shared UI sounds).
// - The main menu's screens: MainMenuScene.Screen<T>(id, MainMenuScene.Screens(root), transition IDs…) (Start/MainMenuScene.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string GameManagerPrefab = "Assets/Prefabs/Managers/GameManager.prefab";
        public const string MainMenuScene = "MainMenu";

        private static readonly Dictionary<string, List<Action<GameObject>>> additions = new Dictionary<string, List<Action<GameObject>>>();

        /// <summary>Registers the data files and every area's contents.</summary>
        public static void Register()
        {
            additions.Clear();
            AssetFiles.RegisterAll();
            IEnumerable<MethodInfo> registers = typeof(Scenes).Assembly.GetTypes()
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("Player.", StringComparison.Ordinal))
                .OrderBy(t => t.Namespace == "Player.Start" ? 0 : 1).ThenBy(t => t.FullName, StringComparer.Ordinal)
                .Select(t => t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes))
                .Where(m => m != null && m.ReturnType == typeof(void));
            foreach (MethodInfo register in registers)
            {
                register.Invoke(null, null);
            }
        }

        /// <summary>Registers a scene whose objects `build` creates (returning the main root); the additions follow.</summary>
        public static void Scene(string name, Func<GameObject> build)
        {
            EngineHost.RegisterScene(name, () => AddTo(name, build()));
        }

        /// <summary>Registers a prefab (an asset: its objects get no messages until instantiated); the additions follow.</summary>
        public static void Prefab(string key, Func<GameObject> build)
        {
            EngineHost.RegisterAsset(key, () => AddTo(key, build()));
        }

        /// <summary>Adds to a scene or prefab that another file registers: runs after its builder, with its root.</summary>
        public static void Extend(string name, Action<GameObject> addition)
        {
            if (!additions.TryGetValue(name, out List<Action<GameObject>> list))
            {
                additions[name] = list = new List<Action<GameObject>>();
            }
            list.Add(addition);
        }

        /// <summary>A data asset (ScriptableObject) by the key it is registered under.</summary>
        public static T Data<T>(string key) where T : ScriptableObject
        {
            return EngineHost.LoadAsset(key) as T ?? throw new InvalidOperationException("No " + typeof(T).Name + " data registered under " + key);
        }

        private static GameObject AddTo(string name, GameObject root)
        {
            if (additions.TryGetValue(name, out List<Action<GameObject>> list))
            {
                foreach (Action<GameObject> addition in list)
                {
                    addition(root);
                }
            }
            return root;
        }
    }
}
