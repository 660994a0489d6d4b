// Stand-in for Quantum's built-in components (transforms, physics bodies and colliders, character controllers,
// navigation agents, View) and their prototypes: plain data that the frame stores; there is no physics engine and no
// navigation behind them.
using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum
{
    [Serializable]
    public struct Transform2D : IComponent
    {
        public const int SIZE = 24;

        public FPVector2 Position;

        /// <summary>Rotation in radians (counter-clockwise).</summary>
        public FP Rotation;

        public static Transform2D Create(FPVector2 position = default, FP rotation = default) => new Transform2D { Position = position, Rotation = rotation };

        public FPVector2 Up => FPVector2.Rotate(FPVector2.Up, Rotation);
        public FPVector2 Down => -Up;
        public FPVector2 Right => FPVector2.Rotate(FPVector2.Right, Rotation);
        public FPVector2 Left => -Right;

        public FPVector2 TransformPoint(FPVector2 point) => Position + FPVector2.Rotate(point, Rotation);
        public FPVector2 InverseTransformPoint(FPVector2 point) => FPVector2.Rotate(point - Position, -Rotation);
    }

    [Serializable]
    public struct Transform2DVertical : IComponent
    {
        public const int SIZE = 16;

        public FP Height;
        public FP Position;
    }

    [Serializable]
    public struct Transform3D : IComponent
    {
        public const int SIZE = 56;

        public FPVector3 Position;
        public FPQuaternion Rotation;

        public static Transform3D Create(FPVector3 position = default) => new Transform3D { Position = position, Rotation = FPQuaternion.Identity };

        public FPVector3 Forward => Rotation * FPVector3.Forward;
        public FPVector3 Up => Rotation * FPVector3.Up;
        public FPVector3 Right => Rotation * FPVector3.Right;
    }

    public enum Shape2DType
    {
        None,
        Circle,
        Polygon,
        Edge,
        Box,
        Compound
    }

    public enum Shape3DType
    {
        None,
        Sphere,
        Box,
        Capsule,
        Mesh,
        Terrain,
        Compound
    }

    [Serializable]
    public struct Shape2D
    {
        public Shape2DType Type;
        public FP CircleRadius;
        public FPVector2 BoxExtents;
        public FP EdgeExtent;
        public FPVector2 PositionOffset;
        public FP RotationOffset;
        public int UserTag;

        public static Shape2D CreateCircle(FP radius, FPVector2 positionOffset = default) => new Shape2D { Type = Shape2DType.Circle, CircleRadius = radius, PositionOffset = positionOffset };
        public static Shape2D CreateBox(FPVector2 extents, FPVector2 positionOffset = default, FP rotationOffset = default) => new Shape2D { Type = Shape2DType.Box, BoxExtents = extents, PositionOffset = positionOffset, RotationOffset = rotationOffset };
    }

    [Serializable]
    public struct Shape3D
    {
        public Shape3DType Type;
        public FP SphereRadius;
        public FPVector3 BoxExtents;
        public FP CapsuleRadius;
        public FP CapsuleExtent;
        public FPVector3 PositionOffset;
        public FPQuaternion RotationOffset;
        public int UserTag;

        public static Shape3D CreateSphere(FP radius, FPVector3 positionOffset = default) => new Shape3D { Type = Shape3DType.Sphere, SphereRadius = radius, PositionOffset = positionOffset, RotationOffset = FPQuaternion.Identity };
        public static Shape3D CreateBox(FPVector3 extents, FPVector3 positionOffset = default) => new Shape3D { Type = Shape3DType.Box, BoxExtents = extents, PositionOffset = positionOffset, RotationOffset = FPQuaternion.Identity };
    }

    /// <summary>Editable description of a 2D shape, turned into a Shape2D when the collider is made.</summary>
    [Serializable]
    public class Shape2DConfig
    {
        public Shape2DType ShapeType = Shape2DType.Circle;
        public FP CircleRadius = FP._0_50;
        public FPVector2 BoxExtents = new FPVector2(FP._0_50, FP._0_50);
        public FP EdgeExtent = FP._0_50;
        public FPVector2 PositionOffset;
        [Degrees]
        public FP RotationOffset;
        public int UserTag;

        public Shape2D CreateShape()
        {
            return new Shape2D
            {
                Type = ShapeType,
                CircleRadius = CircleRadius,
                BoxExtents = BoxExtents,
                EdgeExtent = EdgeExtent,
                PositionOffset = PositionOffset,
                RotationOffset = RotationOffset * FP.Deg2Rad,
                UserTag = UserTag
            };
        }
    }

    [Serializable]
    public class Shape3DConfig
    {
        public Shape3DType ShapeType = Shape3DType.Sphere;
        public FP SphereRadius = FP._0_50;
        public FPVector3 BoxExtents = new FPVector3(FP._0_50, FP._0_50, FP._0_50);
        public FP CapsuleRadius = FP._0_50;
        public FP CapsuleHeight = FP._2;
        public FPVector3 PositionOffset;
        public FPVector3 RotationOffset;
        public int UserTag;

        public Shape3D CreateShape()
        {
            return new Shape3D
            {
                Type = ShapeType,
                SphereRadius = SphereRadius,
                BoxExtents = BoxExtents,
                CapsuleRadius = CapsuleRadius,
                CapsuleExtent = CapsuleHeight / 2,
                PositionOffset = PositionOffset,
                RotationOffset = FPQuaternion.Euler(RotationOffset),
                UserTag = UserTag
            };
        }
    }

    [Serializable]
    public struct PhysicsCollider2D : IComponent
    {
        public QBoolean Enabled;
        public QBoolean IsTrigger;
        public int Layer;
        public Shape2D Shape;
        public AssetRef Material;
    }

    [Serializable]
    public struct PhysicsCollider3D : IComponent
    {
        public QBoolean Enabled;
        public QBoolean IsTrigger;
        public int Layer;
        public Shape3D Shape;
        public AssetRef Material;
    }

    [Serializable]
    public struct PhysicsBody2D : IComponent
    {
        public QBoolean Enabled;
        public QBoolean IsKinematic;
        public FP Mass;
        public FP Drag;
        public FP AngularDrag;
        public FP GravityScale;
        public FPVector2 CenterOfMass;
        public FPVector2 Velocity;
        public FP AngularVelocity;
    }

    [Serializable]
    public struct PhysicsBody3D : IComponent
    {
        public QBoolean Enabled;
        public QBoolean IsKinematic;
        public FP Mass;
        public FP Drag;
        public FP AngularDrag;
        public FP GravityScale;
        public FPVector3 CenterOfMass;
        public FPVector3 Velocity;
        public FPVector3 AngularVelocity;
    }

    [Flags]
    public enum CallbackFlags
    {
        None = 0,
        OnDynamicCollision = 1 << 0,
        OnDynamicCollisionEnter = 1 << 1,
        OnDynamicCollisionExit = 1 << 2,
        OnDynamicTrigger = 1 << 3,
        OnDynamicTriggerEnter = 1 << 4,
        OnDynamicTriggerExit = 1 << 5,
        OnStaticCollision = 1 << 6,
        OnStaticCollisionEnter = 1 << 7,
        OnStaticCollisionExit = 1 << 8,
        OnStaticTrigger = 1 << 9,
        OnStaticTriggerEnter = 1 << 10,
        OnStaticTriggerExit = 1 << 11
    }

    [Serializable]
    public struct PhysicsCallbacks2D : IComponent
    {
        public CallbackFlags Flags;
    }

    [Serializable]
    public struct PhysicsCallbacks3D : IComponent
    {
        public CallbackFlags Flags;
    }

    [Serializable]
    public struct CharacterController2D : IComponent
    {
        public AssetRef Config;
        public FPVector2 Velocity;
        public QBoolean Grounded;
    }

    [Serializable]
    public struct CharacterController3D : IComponent
    {
        public AssetRef Config;
        public FPVector3 Velocity;
        public QBoolean Grounded;
    }

    [Serializable]
    public struct NavMeshPathfinder : IComponent
    {
        public AssetRef AgentConfig;
        public AssetRef NavMesh;
        public FPVector3 Target;
        public QBoolean IsActive;
    }

    [Serializable]
    public struct NavMeshSteeringAgent : IComponent
    {
        public FP MaxSpeed;
        public FP Acceleration;
        public FP AngularSpeed;
        public FP StoppingDistance;
        public FPVector3 Velocity;
    }

    [Serializable]
    public struct NavMeshAvoidanceAgent : IComponent
    {
        public int Priority;
        public int AvoidanceLayer;
        public FP Radius;
    }

    [Serializable]
    public struct NavMeshAvoidanceObstacle : IComponent
    {
        public int AvoidanceLayer;
        public FP Radius;
        public FPVector3 Velocity;
    }

    /// <summary>The view prefab (EntityViewAsset) that the Unity side shows for the entity.</summary>
    [Serializable]
    public struct View : IComponent
    {
        public AssetRefEntityView Current;
    }
}

namespace Quantum.Prototypes
{
    [Serializable]
    [Prototype(typeof(Transform2D))]
    public class Transform2D_Prototype : ComponentPrototype<Transform2D>
    {
        public FPVector2 Position;

        [Degrees]
        public FP Rotation;

        public override void Materialize(FrameBase frame, ref Transform2D result, in PrototypeMaterializationContext context)
        {
            result.Position = Position;
            result.Rotation = Rotation * FP.Deg2Rad;
        }
    }

    [Serializable]
    [Prototype(typeof(Transform2DVertical))]
    public class Transform2DVertical_Prototype : ComponentPrototype<Transform2DVertical>
    {
        public FP Height = FP._1;
        public FP Position;

        public override void Materialize(FrameBase frame, ref Transform2DVertical result, in PrototypeMaterializationContext context)
        {
            result.Height = Height;
            result.Position = Position;
        }
    }

    [Serializable]
    [Prototype(typeof(Transform3D))]
    public class Transform3D_Prototype : ComponentPrototype<Transform3D>
    {
        public FPVector3 Position;

        /// <summary>Euler angles in degrees.</summary>
        public FPVector3 Rotation;

        public override void Materialize(FrameBase frame, ref Transform3D result, in PrototypeMaterializationContext context)
        {
            result.Position = Position;
            result.Rotation = FPQuaternion.Euler(Rotation);
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsCollider2D))]
    public class PhysicsCollider2D_Prototype : ComponentPrototype<PhysicsCollider2D>
    {
        public QBoolean IsTrigger;
        public int Layer;
        public Shape2DConfig ShapeConfig = new Shape2DConfig();
        public AssetRef PhysicsMaterial;

        public override void Materialize(FrameBase frame, ref PhysicsCollider2D result, in PrototypeMaterializationContext context)
        {
            result.Enabled = true;
            result.IsTrigger = IsTrigger;
            result.Layer = Layer;
            result.Shape = ShapeConfig != null ? ShapeConfig.CreateShape() : default;
            result.Material = PhysicsMaterial;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsCollider3D))]
    public class PhysicsCollider3D_Prototype : ComponentPrototype<PhysicsCollider3D>
    {
        public QBoolean IsTrigger;
        public int Layer;
        public Shape3DConfig ShapeConfig = new Shape3DConfig();
        public AssetRef PhysicsMaterial;

        public override void Materialize(FrameBase frame, ref PhysicsCollider3D result, in PrototypeMaterializationContext context)
        {
            result.Enabled = true;
            result.IsTrigger = IsTrigger;
            result.Layer = Layer;
            result.Shape = ShapeConfig != null ? ShapeConfig.CreateShape() : default;
            result.Material = PhysicsMaterial;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsBody2D))]
    public class PhysicsBody2D_Prototype : ComponentPrototype<PhysicsBody2D>
    {
        public QBoolean IsKinematic;
        public FP Mass = FP._1;
        public FP Drag;
        public FP AngularDrag;
        public FP GravityScale = FP._1;
        public FPVector2 CenterOfMass;

        public override void Materialize(FrameBase frame, ref PhysicsBody2D result, in PrototypeMaterializationContext context)
        {
            result.Enabled = true;
            result.IsKinematic = IsKinematic;
            result.Mass = Mass;
            result.Drag = Drag;
            result.AngularDrag = AngularDrag;
            result.GravityScale = GravityScale;
            result.CenterOfMass = CenterOfMass;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsBody3D))]
    public class PhysicsBody3D_Prototype : ComponentPrototype<PhysicsBody3D>
    {
        public QBoolean IsKinematic;
        public FP Mass = FP._1;
        public FP Drag;
        public FP AngularDrag;
        public FP GravityScale = FP._1;
        public FPVector3 CenterOfMass;

        public override void Materialize(FrameBase frame, ref PhysicsBody3D result, in PrototypeMaterializationContext context)
        {
            result.Enabled = true;
            result.IsKinematic = IsKinematic;
            result.Mass = Mass;
            result.Drag = Drag;
            result.AngularDrag = AngularDrag;
            result.GravityScale = GravityScale;
            result.CenterOfMass = CenterOfMass;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsCallbacks2D))]
    public class PhysicsCallbacks2D_Prototype : ComponentPrototype<PhysicsCallbacks2D>
    {
        public CallbackFlags CallbackFlags;

        public override void Materialize(FrameBase frame, ref PhysicsCallbacks2D result, in PrototypeMaterializationContext context)
        {
            result.Flags = CallbackFlags;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsCallbacks3D))]
    public class PhysicsCallbacks3D_Prototype : ComponentPrototype<PhysicsCallbacks3D>
    {
        public CallbackFlags CallbackFlags;

        public override void Materialize(FrameBase frame, ref PhysicsCallbacks3D result, in PrototypeMaterializationContext context)
        {
            result.Flags = CallbackFlags;
        }
    }

    [Serializable]
    [Prototype(typeof(CharacterController2D))]
    public class CharacterController2D_Prototype : ComponentPrototype<CharacterController2D>
    {
        public AssetRef Config;

        public override void Materialize(FrameBase frame, ref CharacterController2D result, in PrototypeMaterializationContext context)
        {
            result.Config = Config;
        }
    }

    [Serializable]
    [Prototype(typeof(CharacterController3D))]
    public class CharacterController3D_Prototype : ComponentPrototype<CharacterController3D>
    {
        public AssetRef Config;

        public override void Materialize(FrameBase frame, ref CharacterController3D result, in PrototypeMaterializationContext context)
        {
            result.Config = Config;
        }
    }

    [Serializable]
    [Prototype(typeof(NavMeshPathfinder))]
    public class NavMeshPathfinder_Prototype : ComponentPrototype<NavMeshPathfinder>
    {
        public AssetRef AgentConfig;
        public AssetRef InitialTargetNavMesh;
        public string InitialTargetNavMeshName;
        public FPVector3 InitialTarget;

        public override void Materialize(FrameBase frame, ref NavMeshPathfinder result, in PrototypeMaterializationContext context)
        {
            result.AgentConfig = AgentConfig;
            result.NavMesh = InitialTargetNavMesh;
            result.Target = InitialTarget;
        }
    }

    [Serializable]
    [Prototype(typeof(NavMeshSteeringAgent))]
    public class NavMeshSteeringAgent_Prototype : ComponentPrototype<NavMeshSteeringAgent>
    {
        public FP MaxSpeed = FP._5;
        public FP Acceleration = FP._5;
        public FP AngularSpeed = FP._10;
        public FP StoppingDistance;

        public override void Materialize(FrameBase frame, ref NavMeshSteeringAgent result, in PrototypeMaterializationContext context)
        {
            result.MaxSpeed = MaxSpeed;
            result.Acceleration = Acceleration;
            result.AngularSpeed = AngularSpeed;
            result.StoppingDistance = StoppingDistance;
        }
    }

    [Serializable]
    [Prototype(typeof(NavMeshAvoidanceAgent))]
    public class NavMeshAvoidanceAgent_Prototype : ComponentPrototype<NavMeshAvoidanceAgent>
    {
        public int Priority;
        public int AvoidanceLayer;
        public FP Radius = FP._0_50;

        public override void Materialize(FrameBase frame, ref NavMeshAvoidanceAgent result, in PrototypeMaterializationContext context)
        {
            result.Priority = Priority;
            result.AvoidanceLayer = AvoidanceLayer;
            result.Radius = Radius;
        }
    }

    [Serializable]
    [Prototype(typeof(NavMeshAvoidanceObstacle))]
    public class NavMeshAvoidanceObstacle_Prototype : ComponentPrototype<NavMeshAvoidanceObstacle>
    {
        public int AvoidanceLayer;
        public FP Radius = FP._0_50;
        public FPVector3 Velocity;

        public override void Materialize(FrameBase frame, ref NavMeshAvoidanceObstacle result, in PrototypeMaterializationContext context)
        {
            result.AvoidanceLayer = AvoidanceLayer;
            result.Radius = Radius;
            result.Velocity = Velocity;
        }
    }

    [Serializable]
    [Prototype(typeof(View))]
    public class View_Prototype : ComponentPrototype<View>
    {
        public AssetRefEntityView Current;

        public override void Materialize(FrameBase frame, ref View result, in PrototypeMaterializationContext context)
        {
            result.Current = Current;
        }
    }
}
