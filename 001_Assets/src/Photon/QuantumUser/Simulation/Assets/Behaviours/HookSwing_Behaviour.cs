using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class HookSwing_Behaviour : StateBehaviour
  {
  }
}
