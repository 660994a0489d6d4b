using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class NotifyFreezeRayAIDodge_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
