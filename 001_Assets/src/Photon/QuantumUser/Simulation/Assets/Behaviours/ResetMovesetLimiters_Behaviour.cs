using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ResetMovesetLimiters_Behaviour : StateBehaviour
  {
  }
}
