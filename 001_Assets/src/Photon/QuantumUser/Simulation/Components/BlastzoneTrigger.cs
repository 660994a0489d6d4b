using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct BlastzoneTrigger : IComponent
  {
    public EntityRef Entity;
  }
}
