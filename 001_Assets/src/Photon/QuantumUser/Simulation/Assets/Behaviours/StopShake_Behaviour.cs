using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopShake_Behaviour : StateBehaviour
  {
  }
}
