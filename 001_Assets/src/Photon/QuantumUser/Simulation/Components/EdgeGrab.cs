using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EdgeGrab : IComponent
  {
    public QBoolean Active;
    public EntityRef Entity;
    public EntityRef EdgeEntity;
    public FP EdgeGrabCooldown;
    public EdgeGrabCondition EdgeGrabCondition;
    public FP GrabConditionVelocity;
    public FPVector2 EdgeHook;
    public QBoolean Interpolate;
    public SimpleAABB CurrentRect;
    public SimpleAABB PreviousRect;
  }
}
