using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DetectWallSlide_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
