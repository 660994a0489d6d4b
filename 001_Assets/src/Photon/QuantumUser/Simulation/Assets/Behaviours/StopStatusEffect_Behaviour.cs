using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopStatusEffect_Behaviour : StateBehaviour
  {
  }
}
