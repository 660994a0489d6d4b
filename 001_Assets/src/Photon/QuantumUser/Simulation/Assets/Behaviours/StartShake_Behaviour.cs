using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StartShake_Behaviour : StateBehaviour
  {
  }
}
