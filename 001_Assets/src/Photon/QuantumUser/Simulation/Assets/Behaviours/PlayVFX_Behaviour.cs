using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlayVFX_Behaviour : StateBehaviour
  {
  }
}
