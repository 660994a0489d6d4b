using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ResetVelocityOnWallDetection_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
