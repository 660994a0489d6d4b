using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Blastzone))]
  public unsafe class Blastzone_Prototype : ComponentPrototype<Blastzone>
  {
    public QBoolean TriggerEnabled;

    public override void Materialize(FrameBase frame, ref Blastzone result, in PrototypeMaterializationContext context)
    {
      result.TriggerEnabled = TriggerEnabled;
    }
  }
}
