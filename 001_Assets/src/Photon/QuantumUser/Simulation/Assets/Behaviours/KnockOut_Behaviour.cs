using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class KnockOut_Behaviour : StateBehaviour
  {
  }
}
