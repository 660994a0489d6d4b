using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersDetectWallSlide_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
