using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopJump_Behaviour : StateBehaviour
  {
  }
}
