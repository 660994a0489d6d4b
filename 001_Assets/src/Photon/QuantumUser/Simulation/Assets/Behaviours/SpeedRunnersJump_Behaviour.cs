using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersJump_Behaviour : StateBehaviour
  {
  }
}
