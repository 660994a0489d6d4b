using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class JumpAnticipation_Behaviour : StateBehaviour
  {
  }
}
