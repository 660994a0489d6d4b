using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DetectEntityThrow_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
