using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HitBox))]
  public unsafe class HitBox_Prototype : IStructPrototype<HitBox>
  {
    public QBoolean Active;
    public HitBoxType HitBoxType;
    public HitBoxPriority Priority;
    public FPVector2 CurrentPosition;
    public FPVector2 PreviousPosition;
    public FP Radius;

    public void Materialize(FrameBase frame, ref HitBox result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      result.HitBoxType = HitBoxType;
      result.Priority = Priority;
      result.CurrentPosition = CurrentPosition;
      result.PreviousPosition = PreviousPosition;
      result.Radius = Radius;
    }
  }
}
