using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Laser_Behaviour : StateBehaviour
  {
  }
}
