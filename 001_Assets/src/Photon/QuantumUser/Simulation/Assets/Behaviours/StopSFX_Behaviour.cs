using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopSFX_Behaviour : StateBehaviour
  {
  }
}
