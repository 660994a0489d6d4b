using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CombatTech : IComponent
  {
    public EntityRef Entity;
    public QBoolean DetectTechLock;
    public FP TechLockFrames;
    public FP TechBufferFrames;
  }
}
