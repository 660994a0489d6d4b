// Stand-in for Quantum's Unity-side helpers: EntityPrototypeUtils (collider shapes from Unity colliders),
// SimulationConfigAssetHelper (collision layers from the engine), the physics/navigation parts of SimulationConfig
// and MapNavMeshDefinition.
using System;
using Photon.Deterministic;
using UnityEngine;

namespace Quantum
{
    public static class PhysicsCommon
    {
        [Serializable]
        public class Config
        {
            public FPVector3 Gravity = new FPVector3(FP._0, -FP._10, FP._0);
            public FP PenetrationCorrection = FP._0_50;
            public AssetRef DefaultPhysicsMaterial;
            public AssetRef DefaultCharacterController2D;
            public AssetRef DefaultCharacterController3D;
            public string[] Layers = Array.Empty<string>();
            public int[] LayerMatrix = Array.Empty<int>();
        }
    }

    public static class Navigation
    {
        [Serializable]
        public class Config
        {
            public AssetRef DefaultNavMeshAgent;
        }
    }

    public partial class SimulationConfig
    {
        public PhysicsCommon.Config Physics = new PhysicsCommon.Config();
        public Navigation.Config Navigation = new Navigation.Config();
    }

    public static class SimulationConfigAssetHelper
    {
        public enum PhysicsType
        {
            Physics2D,
            Physics3D
        }

        /// <summary>Unity's built-in layers, by index (the engine stand-in defines no others).</summary>
        private static readonly string[] BuiltInLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>Fills the config's collision layers from the engine's layers; every layer collides with every layer.</summary>
        public static void ImportLayersFromUnity(AssetBase asset, PhysicsType physicsType)
        {
            if (!(asset?.AssetObject is SimulationConfig config))
            {
                return;
            }
            string[] layers = new string[32];
            int[] matrix = new int[32];
            for (int i = 0; i < 32; i++)
            {
                layers[i] = i < BuiltInLayers.Length ? BuiltInLayers[i] : "";
                matrix[i] = ~0;
            }
            config.Physics.Layers = layers;
            config.Physics.LayerMatrix = matrix;
        }
    }

    public static class EntityPrototypeUtils
    {
        /// <summary>Sets the shape from a BoxCollider2D or CircleCollider2D (scaled by its transform); false for other sources.</summary>
        public static bool TrySetShapeConfigFromSourceCollider2D(Shape2DConfig config, Transform reference, Component sourceCollider)
        {
            if (config == null || sourceCollider == null)
            {
                return false;
            }
            Vector3 scale = sourceCollider.transform.lossyScale;
            if (sourceCollider is CircleCollider2D circle)
            {
                config.ShapeType = Shape2DType.Circle;
                config.CircleRadius = (circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y))).ToFP();
                config.PositionOffset = Offset(reference, sourceCollider.transform, circle.offset);
                return true;
            }
            if (sourceCollider is BoxCollider2D box)
            {
                config.ShapeType = Shape2DType.Box;
                config.BoxExtents = new FPVector2((box.size.x * Mathf.Abs(scale.x) / 2f).ToFP(), (box.size.y * Mathf.Abs(scale.y) / 2f).ToFP());
                config.PositionOffset = Offset(reference, sourceCollider.transform, box.offset);
                return true;
            }
            return false;
        }

        public static bool IsColliderTrigger(Component collider) => collider is Collider2D c2 && c2.isTrigger;

        private static FPVector2 Offset(Transform reference, Transform source, Vector2 offset)
        {
            Vector3 world = source.TransformPoint(offset);
            Vector3 local = reference != null ? world - reference.position : world;
            return new FPVector2(local.x.ToFP(), local.y.ToFP());
        }
    }

    /// <summary>A navmesh of a map (named by its GameObject); there is no navigation behind it.</summary>
    public class MapNavMeshDefinition : MonoBehaviour
    {
    }
}
