using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ChangeStateConditionally_Behaviour : StateBehaviour
  {
  }
}
