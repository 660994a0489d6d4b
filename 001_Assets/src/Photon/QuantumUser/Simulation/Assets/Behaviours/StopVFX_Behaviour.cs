using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopVFX_Behaviour : StateBehaviour
  {
  }
}
