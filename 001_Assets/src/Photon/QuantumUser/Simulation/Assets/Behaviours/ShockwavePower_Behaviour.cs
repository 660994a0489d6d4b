using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ShockwavePower_Behaviour : StateBehaviour
  {
  }
}
