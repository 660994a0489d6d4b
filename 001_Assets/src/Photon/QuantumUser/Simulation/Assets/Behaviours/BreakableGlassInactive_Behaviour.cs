using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class BreakableGlassInactive_Behaviour : StateBehaviour
  {
  }
}
