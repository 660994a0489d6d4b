using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersEntrance_Behaviour : StateBehaviour
  {
  }
}
