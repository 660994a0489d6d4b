using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SlideOnDownSlope_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
