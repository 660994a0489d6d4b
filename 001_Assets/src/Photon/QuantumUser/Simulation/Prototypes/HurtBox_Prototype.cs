using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HurtBox))]
  public unsafe class HurtBox_Prototype : IStructPrototype<HurtBox>
  {
    public FPVector2 PointA;
    public FPVector2 PointB;
    public FP Radius;
    public QBoolean IsIntangible;
    public QBoolean IsInvincible;

    public void Materialize(FrameBase frame, ref HurtBox result, in PrototypeMaterializationContext context)
    {
      result.PointA = PointA;
      result.PointB = PointB;
      result.Radius = Radius;
      result.IsIntangible = IsIntangible;
      result.IsInvincible = IsInvincible;
    }
  }
}
