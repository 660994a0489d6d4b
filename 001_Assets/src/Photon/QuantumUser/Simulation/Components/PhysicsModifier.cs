using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PhysicsModifier : IComponent
  {
    public EntityRef Entity;
    public PhysicsModifierInfo ModifierInfo;
  }
}
