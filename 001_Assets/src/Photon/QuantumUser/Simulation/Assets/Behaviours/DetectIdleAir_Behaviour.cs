using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DetectIdleAir_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
