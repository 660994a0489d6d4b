using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatBlock : IComponent
  {
    public EntityRef Entity;
    public QBoolean Blocking;
    public FP BlockFrames;
    public FP BlockStamina;
    public FP PerfectBlockLockFrames;
    public FP PerfectBlockBufferFrames;
  }
}
