using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Respawn_Behaviour : StateBehaviour
  {
  }
}
