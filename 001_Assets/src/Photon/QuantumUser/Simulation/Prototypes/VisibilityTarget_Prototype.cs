using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VisibilityTarget))]
  public unsafe class VisibilityTarget_Prototype : ComponentPrototype<VisibilityTarget>
  {
    [HideInInspector]
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean Visible;
    [HideInInspector]
    public QBoolean BoundsInitialized;
    public SimpleAABB_Prototype Bounds;
    public QBoolean UseTriggerAsBounds;
    public QBoolean AlterStateMachine;
    public int StateMachineUpdateCooldown;
    public QBoolean AlterPhysicsBody;
    public QBoolean AlterKinematicBody;
    public QBoolean AlterTrigger;
    public QBoolean AlterCombat;

    public override void Materialize(FrameBase frame, ref VisibilityTarget result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Visible = Visible;
      result.BoundsInitialized = BoundsInitialized;
      Bounds?.Materialize(frame, ref result.Bounds, in context);
      result.UseTriggerAsBounds = UseTriggerAsBounds;
      result.AlterStateMachine = AlterStateMachine;
      result.StateMachineUpdateCooldown = StateMachineUpdateCooldown;
      result.AlterPhysicsBody = AlterPhysicsBody;
      result.AlterKinematicBody = AlterKinematicBody;
      result.AlterTrigger = AlterTrigger;
      result.AlterCombat = AlterCombat;
    }
  }
}
