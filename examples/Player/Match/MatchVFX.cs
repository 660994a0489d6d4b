// The visual effects that a frame's PlayVFX events name: the general VFX manager that the MatchResourcesManager
// instantiates for a match (on the VFXManagerGeneral prefab that the match start registers: effects not bound to an
// entity, such as an explosion where the simulation places it) and the runner's own manager that GameEntityManager
// instantiates under the runner's visuals (the jump dust). Each entry is a VFXObject, or a VFXPool of them, whose
// particle systems play when the event names the entry's ID.
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public static class MatchVFX
    {
        public const string GeneralPrefab = "Assets/Prefabs/VFX/VFXManagerGeneral.prefab";
        public const string RunnerPrefab = "Assets/Prefabs/VFX/RunnerVFXManager.prefab";

        public static void Register()
        {
            Scenes.Extend(GeneralPrefab, root => Manager(root, Pool("Explosion", 2)));
            Scenes.Prefab(RunnerPrefab, () => Manager(Build.Object("RunnerVFXManager"), Single("JumpDust")));
        }

        private static GameObject Manager(GameObject root, params VFXEntry[] entries)
        {
            VFXManager manager = Build.Serialized(root.AddComponent<VFXManager>());
            manager.VFXEntries = entries;
            foreach (VFXEntry entry in entries)
            {
                (entry.VFXPool != null ? entry.VFXPool.transform : entry.VFXObject.transform).SetParent(manager.transform, false);
            }
            return manager.gameObject;
        }

        private static VFXEntry Single(string id)
        {
            return new VFXEntry { ID = new HashString(id), VFXObject = Effect(id, null) };
        }

        private static VFXEntry Pool(string id, int size)
        {
            VFXPool pool = Build.Add<VFXPool>(id + "Pool");
            pool.ID = new HashString(id);
            pool.VFXObjects = new VFXObject[size];
            for (int i = 0; i < size; i++)
            {
                pool.VFXObjects[i] = Effect(id + i, pool.transform);
            }
            return new VFXEntry { ID = pool.ID, VFXPool = pool };
        }

        public static VFXObject Effect(string name, Transform parent)
        {
            VFXObject effect = Build.Add<VFXObject>(name, parent);
            effect.ID = new HashString(name);
            Build.Add<ParticleSystem>("Particles", effect.transform);
            return effect;
        }
    }
}
