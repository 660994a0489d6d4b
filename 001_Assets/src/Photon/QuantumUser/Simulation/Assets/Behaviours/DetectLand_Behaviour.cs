using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DetectLand_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
