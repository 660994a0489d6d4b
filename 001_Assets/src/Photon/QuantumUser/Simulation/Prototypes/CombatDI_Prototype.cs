using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatDI))]
  public unsafe class CombatDI_Prototype : ComponentPrototype<CombatDI>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean CalculateDI;
    [HideInInspector]
    public FP DIAngle;
    [HideInInspector]
    public FPVector2 SDI;
    [HideInInspector]
    public int TriggeredSDIs;

    public override void Materialize(FrameBase frame, ref CombatDI result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.CalculateDI = CalculateDI;
      result.DIAngle = DIAngle;
      result.SDI = SDI;
      result.TriggeredSDIs = TriggeredSDIs;
    }
  }
}
