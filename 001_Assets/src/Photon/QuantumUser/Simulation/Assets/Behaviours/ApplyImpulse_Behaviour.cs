using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ApplyImpulse_Behaviour : StateBehaviour
  {
  }
}
