using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class NotifyGoalID_Behaviour : StateBehaviour
  {
  }
}
