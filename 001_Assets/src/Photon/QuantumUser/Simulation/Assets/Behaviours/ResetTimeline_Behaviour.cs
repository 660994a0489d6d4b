using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ResetTimeline_Behaviour : StateBehaviour
  {
  }
}
