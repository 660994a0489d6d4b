using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EntityModifier : IComponent
  {
    public EntityRef Entity;
    public EntityModifierInfo ModifierInfo;
  }
}
