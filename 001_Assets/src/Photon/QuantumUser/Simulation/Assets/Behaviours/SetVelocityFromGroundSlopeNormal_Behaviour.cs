using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetVelocityFromGroundSlopeNormal_Behaviour : StateBehaviour
  {
  }
}
