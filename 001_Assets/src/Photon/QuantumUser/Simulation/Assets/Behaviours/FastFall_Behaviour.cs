using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class FastFall_Behaviour : StateBehaviour
  {
  }
}
