using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopTint_Behaviour : StateBehaviour
  {
  }
}
