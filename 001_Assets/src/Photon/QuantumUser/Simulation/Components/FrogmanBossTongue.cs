using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct FrogmanBossTongue : IComponent
  {
    public EntityRef Entity;
    public QBoolean Hooked;
    public FPVector2 LastDirection;
    public EntityRef TargetEntity;
    public FP FramesWithoutTarget;
    public FP PullFramesCountdown;
  }
}
