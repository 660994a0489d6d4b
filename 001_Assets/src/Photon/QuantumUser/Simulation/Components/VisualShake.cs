using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct VisualShake : IComponent
  {
    public EntityRef Entity;
    public FP ShakeFrames;
    public FP ShakePower;
    public QBoolean ShakeHorizontally;
    public QBoolean ShakeVertically;
  }
}
