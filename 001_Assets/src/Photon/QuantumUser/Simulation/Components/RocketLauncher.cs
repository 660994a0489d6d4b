using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RocketLauncher : IComponent
  {
    public EntityRef Target;
    public FP ShootCooldownFrames;
  }
}
