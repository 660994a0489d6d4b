using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Jump : IComponent
  {
    public EntityRef Entity;
    public AssetRefJumpSettingsData JumpData;
    public int JumpAnticipationFrames;
    public QBoolean DoShortJump;
    public JumpType ActiveJump;
    public FP JumpImpulseFrames;
    public FPVector2 JumpImpulseVelocity;
    public FPVector2 ReferenceLeftStick;
    public QBoolean OnWallSlide;
    public QBoolean TouchingFrontWall;
    public QBoolean TouchingBackWall;
  }
}
