using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CameraTarget))]
  public unsafe class CameraTarget_Prototype : ComponentPrototype<CameraTarget>
  {
    public QBoolean Visible;
    public SimpleAABB_Prototype FocusRect;

    public override void Materialize(FrameBase frame, ref CameraTarget result, in PrototypeMaterializationContext context)
    {
      result.Visible = Visible;
      FocusRect?.Materialize(frame, ref result.FocusRect, in context);
    }
  }
}
