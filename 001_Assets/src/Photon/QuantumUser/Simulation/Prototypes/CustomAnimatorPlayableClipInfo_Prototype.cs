using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CustomAnimatorPlayableClipInfo))]
  public unsafe class CustomAnimatorPlayableClipInfo_Prototype : IStructPrototype<CustomAnimatorPlayableClipInfo>
  {
    public int ClipIndex;
    public FP Time;
    public FP RuntimeWeight;

    public void Materialize(FrameBase frame, ref CustomAnimatorPlayableClipInfo result, in PrototypeMaterializationContext context)
    {
      result.ClipIndex = ClipIndex;
      result.Time = Time;
      result.RuntimeWeight = RuntimeWeight;
    }
  }
}
