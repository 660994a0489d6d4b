using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Shockwave : IComponent
  {
    public EntityRef Entity;
    public FPVector2 InitialPosition;
    public FPVector2 TargetPosition;
    public FP Power;
  }
}
