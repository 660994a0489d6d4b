using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct HitBox
  {
    public QBoolean Active;
    public HitBoxType HitBoxType;
    public HitBoxPriority Priority;
    public FPVector2 CurrentPosition;
    public FPVector2 PreviousPosition;
    public FP Radius;
  }
}
