using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EntityModifierTarget : IComponent
  {
    public EntityRef Entity;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> EntityModifiers;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> PhysicsModifiers;
    public EntityModifierInfo EntityModifier;
    public PhysicsModifierInfo PhysicsModifier;
  }
}
