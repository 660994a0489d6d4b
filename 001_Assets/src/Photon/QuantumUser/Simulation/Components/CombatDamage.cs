using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatDamage : IComponent
  {
    public FP Damage;
  }
}
