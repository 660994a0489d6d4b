using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatTech))]
  public unsafe class CombatTech_Prototype : ComponentPrototype<CombatTech>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean DetectTechLock;
    [HideInInspector]
    public FP TechLockFrames;
    [HideInInspector]
    public FP TechBufferFrames;

    public override void Materialize(FrameBase frame, ref CombatTech result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.DetectTechLock = DetectTechLock;
      result.TechLockFrames = TechLockFrames;
      result.TechBufferFrames = TechBufferFrames;
    }
  }
}
