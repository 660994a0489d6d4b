using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GameEntityReference))]
  public unsafe class GameEntityReference_Prototype : IStructPrototype<GameEntityReference>
  {
    public MapEntityId Entity;
    public QString64 OutputVariableID;

    public void Materialize(FrameBase frame, ref GameEntityReference result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.OutputVariableID = OutputVariableID;
    }
  }
}
