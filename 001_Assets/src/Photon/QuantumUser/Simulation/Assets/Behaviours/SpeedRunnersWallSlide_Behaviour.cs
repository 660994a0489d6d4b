using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersWallSlide_Behaviour : StateBehaviour
  {
  }
}
