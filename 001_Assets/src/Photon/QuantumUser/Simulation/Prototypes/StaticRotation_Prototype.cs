using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StaticRotation))]
  public unsafe class StaticRotation_Prototype : ComponentPrototype<StaticRotation>
  {

    public override void Materialize(FrameBase frame, ref StaticRotation result, in PrototypeMaterializationContext context)
    {
    }
  }
}
