using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Rocket : IComponent
  {
    public EntityRef Entity;
    public EntityRef Target;
    public FP ReCheckTargetFrames;
    public FP InterpolationSpeed;
  }
}
