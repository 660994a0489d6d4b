using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RuntimePhysics
  {
    public FP FallSpeed;
  }
}
