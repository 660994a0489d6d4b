using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct TrainingGameModeManager : IComponent
  {
    public FP LapTime;
  }
}
