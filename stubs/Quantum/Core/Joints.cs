// Stand-in for Quantum's physics joints components (PhysicsJoints2D/3D hold a list of joints on the frame's heap),
// their prototypes and the Unity-side joint adapters. Plain data: no joint is solved.
using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;
using Quantum.Physics2D;
using Quantum.Physics3D;

namespace Quantum.Physics2D
{
    public enum JointType
    {
        None,
        DistanceJoint,
        SpringJoint,
        HingeJoint
    }

    [Serializable]
    public struct Joint
    {
        public JointType Type;
        public int UserTag;
        public EntityRef ConnectedEntity;
        public FPVector2 Anchor;
        public FPVector2 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;
    }
}

namespace Quantum.Physics3D
{
    public enum JointType3D
    {
        None,
        DistanceJoint,
        SpringJoint,
        HingeJoint
    }

    [Serializable]
    public struct Joint3D
    {
        public JointType3D Type;
        public int UserTag;
        public EntityRef ConnectedEntity;
        public FPVector3 Anchor;
        public FPVector3 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;
    }
}

namespace Quantum
{
    [Serializable]
    public struct PhysicsJoints2D : IComponent
    {
        public QListPtr<Joint> JointsBuffer;
    }

    [Serializable]
    public struct PhysicsJoints3D : IComponent
    {
        public QListPtr<Joint3D> JointsBuffer;
    }
}

namespace Quantum.Prototypes
{
    [Serializable]
    public class Joint2D_Prototype
    {
        public JointType JointType;
        public int UserTag;
        public MapEntityId ConnectedEntity;
        public FPVector2 Anchor;
        public FPVector2 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;

        public void Materialize(FrameBase frame, ref Joint result, in PrototypeMaterializationContext context)
        {
            result.Type = JointType;
            result.UserTag = UserTag;
            result.ConnectedEntity = context.ResolveMapEntity(ConnectedEntity);
            result.Anchor = Anchor;
            result.ConnectedAnchor = ConnectedAnchor;
            result.Distance = Distance;
            result.MinDistance = MinDistance;
            result.MaxDistance = MaxDistance;
            result.Frequency = Frequency;
            result.DampingRatio = DampingRatio;
        }
    }

    [Serializable]
    public class Joint3D_Prototype
    {
        public JointType3D JointType;
        public int UserTag;
        public MapEntityId ConnectedEntity;
        public FPVector3 Anchor;
        public FPVector3 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;

        public void Materialize(FrameBase frame, ref Joint3D result, in PrototypeMaterializationContext context)
        {
            result.Type = JointType;
            result.UserTag = UserTag;
            result.ConnectedEntity = context.ResolveMapEntity(ConnectedEntity);
            result.Anchor = Anchor;
            result.ConnectedAnchor = ConnectedAnchor;
            result.Distance = Distance;
            result.MinDistance = MinDistance;
            result.MaxDistance = MaxDistance;
            result.Frequency = Frequency;
            result.DampingRatio = DampingRatio;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsJoints2D))]
    public class PhysicsJoints2D_Prototype : ComponentPrototype<PhysicsJoints2D>
    {
        [DynamicCollection]
        public Joint2D_Prototype[] JointConfigs = Array.Empty<Joint2D_Prototype>();

        public override void Materialize(FrameBase frame, ref PhysicsJoints2D result, in PrototypeMaterializationContext context)
        {
            QList<Joint> list = frame.AllocateList<Joint>(Math.Max(1, JointConfigs.Length));
            foreach (Joint2D_Prototype config in JointConfigs)
            {
                Joint joint = default;
                config.Materialize(frame, ref joint, in context);
                list.Add(joint);
            }
            result.JointsBuffer = list;
        }
    }

    [Serializable]
    [Prototype(typeof(PhysicsJoints3D))]
    public class PhysicsJoints3D_Prototype : ComponentPrototype<PhysicsJoints3D>
    {
        [DynamicCollection]
        public Joint3D_Prototype[] JointConfigs = Array.Empty<Joint3D_Prototype>();

        public override void Materialize(FrameBase frame, ref PhysicsJoints3D result, in PrototypeMaterializationContext context)
        {
            QList<Joint3D> list = frame.AllocateList<Joint3D>(Math.Max(1, JointConfigs.Length));
            foreach (Joint3D_Prototype config in JointConfigs)
            {
                Joint3D joint = default;
                config.Materialize(frame, ref joint, in context);
                list.Add(joint);
            }
            result.JointsBuffer = list;
        }
    }
}

namespace Quantum.Prototypes.Unity
{
    [Serializable]
    [Prototype(typeof(Joint))]
    public class Joint2D_Prototype : PrototypeAdapter<Quantum.Prototypes.Joint2D_Prototype>
    {
        public QBoolean AutoConfigureDistance;
        public JointType JointType;
        public int UserTag;
        [LocalReference]
        public global::EntityPrototype ConnectedEntity;
        public FPVector2 Anchor;
        public FPVector2 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;

        public override Quantum.Prototypes.Joint2D_Prototype Convert(EntityPrototypeConverter converter)
        {
            Quantum.Prototypes.Joint2D_Prototype result = new Quantum.Prototypes.Joint2D_Prototype
            {
                JointType = JointType,
                UserTag = UserTag,
                Anchor = Anchor,
                ConnectedAnchor = ConnectedAnchor,
                Distance = Distance,
                MinDistance = MinDistance,
                MaxDistance = MaxDistance,
                Frequency = Frequency,
                DampingRatio = DampingRatio
            };
            converter.Convert(ConnectedEntity, out result.ConnectedEntity);
            return result;
        }
    }

    [Serializable]
    [Prototype(typeof(Joint3D))]
    public class Joint3D_Prototype : PrototypeAdapter<Quantum.Prototypes.Joint3D_Prototype>
    {
        public QBoolean AutoConfigureDistance;
        public JointType3D JointType;
        public int UserTag;
        [LocalReference]
        public global::EntityPrototype ConnectedEntity;
        public FPVector3 Anchor;
        public FPVector3 ConnectedAnchor;
        public FP Distance;
        public FP MinDistance;
        public FP MaxDistance;
        public FP Frequency;
        public FP DampingRatio;

        public override Quantum.Prototypes.Joint3D_Prototype Convert(EntityPrototypeConverter converter)
        {
            Quantum.Prototypes.Joint3D_Prototype result = new Quantum.Prototypes.Joint3D_Prototype
            {
                JointType = JointType,
                UserTag = UserTag,
                Anchor = Anchor,
                ConnectedAnchor = ConnectedAnchor,
                Distance = Distance,
                MinDistance = MinDistance,
                MaxDistance = MaxDistance,
                Frequency = Frequency,
                DampingRatio = DampingRatio
            };
            converter.Convert(ConnectedEntity, out result.ConnectedEntity);
            return result;
        }
    }
}
