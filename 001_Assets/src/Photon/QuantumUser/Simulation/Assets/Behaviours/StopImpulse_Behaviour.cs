using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopImpulse_Behaviour : StateBehaviour
  {
  }
}
