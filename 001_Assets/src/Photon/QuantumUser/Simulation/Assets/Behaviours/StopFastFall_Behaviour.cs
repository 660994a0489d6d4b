using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopFastFall_Behaviour : StateBehaviour
  {
  }
}
