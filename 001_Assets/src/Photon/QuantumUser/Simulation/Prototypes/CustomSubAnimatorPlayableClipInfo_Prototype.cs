using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CustomSubAnimatorPlayableClipInfo))]
  public unsafe class CustomSubAnimatorPlayableClipInfo_Prototype : IStructPrototype<CustomSubAnimatorPlayableClipInfo>
  {
    public CustomAnimatorPlayableClipInfo_Prototype ClipInfo;

    public void Materialize(FrameBase frame, ref CustomSubAnimatorPlayableClipInfo result, in PrototypeMaterializationContext context)
    {
      ClipInfo?.Materialize(frame, ref result.ClipInfo, in context);
    }
  }
}
