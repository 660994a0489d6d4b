using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatCharge : IComponent
  {
    public EntityRef Entity;
    public QBoolean UseChargeMultiplier;
    public int ChargeAttackMultiplierID;
    public FP ChargeAttackPower;
  }
}
