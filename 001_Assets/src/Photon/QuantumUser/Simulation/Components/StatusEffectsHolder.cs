using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StatusEffectsHolder : IComponent
  {
    public EntityRef Entity;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<RuntimeStatusEffect> ActiveStatusEffects;
  }
}
