using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopAllVFX_Behaviour : StateBehaviour
  {
  }
}
