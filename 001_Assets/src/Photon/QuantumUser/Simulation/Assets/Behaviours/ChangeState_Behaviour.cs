using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ChangeState_Behaviour : StateBehaviour
  {
  }
}
