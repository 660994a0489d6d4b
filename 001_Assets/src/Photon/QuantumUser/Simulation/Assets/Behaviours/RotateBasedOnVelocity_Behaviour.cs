using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class RotateBasedOnVelocity_Behaviour : StateBehaviour
  {
  }
}
