using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class FootstepSFX_Behaviour : StateBehaviour
  {
  }
}
