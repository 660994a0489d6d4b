using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EntityModifierTarget : IComponent
  {
    public EntityRef Entity;
    public QListPtr<EntityRef> EntityModifiers;
    public QListPtr<EntityRef> PhysicsModifiers;
    public EntityModifierInfo EntityModifier;
    public PhysicsModifierInfo PhysicsModifier;
  }
}
