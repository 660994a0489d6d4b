using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RespawnPoint))]
  public unsafe class RespawnPoint_Prototype : ComponentPrototype<RespawnPoint>
  {
    public QBoolean IsInitial;
    public RespawnDirection_Prototype Direction;
    [HideInInspector]
    public MapEntityId NextCheckPoint;

    public override void Materialize(FrameBase frame, ref RespawnPoint result, in PrototypeMaterializationContext context)
    {
      result.IsInitial = IsInitial;
      result.Direction = Direction;
      PrototypeValidator.FindMapEntity(NextCheckPoint, in context, out result.NextCheckPoint);
    }
  }
}
