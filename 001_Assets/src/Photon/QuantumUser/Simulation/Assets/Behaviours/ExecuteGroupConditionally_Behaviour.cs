using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ExecuteGroupConditionally_Behaviour : StateBehaviour
  {
  }
}
