using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct HurtBox
  {
    public FPVector2 PointA;
    public FPVector2 PointB;
    public FP Radius;
    public QBoolean IsIntangible;
    public QBoolean IsInvincible;
  }
}
