using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CollectorsGameModeManager : IComponent
  {
    public FP RemainingMatchTime;
  }
}
