using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlayTint_Behaviour : StateBehaviour
  {
  }
}
