using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class FollowEntity_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
