using System;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StatusEffectsHolder : IComponent
  {
    public EntityRef Entity;
    public QListPtr<RuntimeStatusEffect> ActiveStatusEffects;
  }
}
