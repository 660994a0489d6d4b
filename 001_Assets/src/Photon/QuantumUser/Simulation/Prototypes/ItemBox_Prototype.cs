using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ItemBox))]
  public unsafe class ItemBox_Prototype : ComponentPrototype<ItemBox>
  {

    public override void Materialize(FrameBase frame, ref ItemBox result, in PrototypeMaterializationContext context)
    {
    }
  }
}
