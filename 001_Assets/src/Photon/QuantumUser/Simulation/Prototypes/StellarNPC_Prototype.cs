using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StellarNPC))]
  public unsafe class StellarNPC_Prototype : ComponentPrototype<StellarNPC>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    public EStellarNPCDifficulty Difficulty;

    public override void Materialize(FrameBase frame, ref StellarNPC result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.Difficulty = Difficulty;
    }
  }
}
