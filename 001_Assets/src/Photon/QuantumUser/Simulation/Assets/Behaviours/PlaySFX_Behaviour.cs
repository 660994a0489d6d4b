using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlaySFX_Behaviour : StateBehaviour
  {
  }
}
