using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatCharge))]
  public unsafe class CombatCharge_Prototype : ComponentPrototype<CombatCharge>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean UseChargeMultiplier;
    [HideInInspector]
    public int ChargeAttackMultiplierID;
    [HideInInspector]
    public FP ChargeAttackPower;

    public override void Materialize(FrameBase frame, ref CombatCharge result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.UseChargeMultiplier = UseChargeMultiplier;
      result.ChargeAttackMultiplierID = ChargeAttackMultiplierID;
      result.ChargeAttackPower = ChargeAttackPower;
    }
  }
}
