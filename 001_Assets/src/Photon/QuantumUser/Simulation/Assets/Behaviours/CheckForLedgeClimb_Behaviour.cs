using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CheckForLedgeClimb_Behaviour : StateBehaviour
  {
  }
}
