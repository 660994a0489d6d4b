using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GoldenHook_Behaviour : StateBehaviour
  {
  }
}
