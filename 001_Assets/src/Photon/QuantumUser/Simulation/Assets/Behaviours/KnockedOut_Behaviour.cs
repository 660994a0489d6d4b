using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class KnockedOut_Behaviour : StateBehaviour
  {
  }
}
