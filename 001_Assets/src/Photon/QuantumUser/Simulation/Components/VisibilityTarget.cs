using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct VisibilityTarget : IComponent
  {
    public EntityRef Entity;
    public QBoolean Visible;
    public QBoolean BoundsInitialized;
    public SimpleAABB Bounds;
    public QBoolean UseTriggerAsBounds;
    public QBoolean AlterStateMachine;
    public int StateMachineUpdateCooldown;
    public QBoolean AlterPhysicsBody;
    public QBoolean AlterKinematicBody;
    public QBoolean AlterTrigger;
    public QBoolean AlterCombat;
  }
}
