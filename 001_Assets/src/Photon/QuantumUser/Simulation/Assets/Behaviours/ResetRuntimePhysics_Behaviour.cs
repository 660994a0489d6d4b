using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ResetRuntimePhysics_Behaviour : StateBehaviour
  {
  }
}
