using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatArmor : IComponent
  {
    public EntityRef Entity;
  }
}
