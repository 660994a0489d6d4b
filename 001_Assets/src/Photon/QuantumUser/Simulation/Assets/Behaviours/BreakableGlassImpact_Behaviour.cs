using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class BreakableGlassImpact_Behaviour : StateBehaviour
  {
  }
}
