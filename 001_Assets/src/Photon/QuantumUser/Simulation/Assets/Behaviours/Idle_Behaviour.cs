using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Idle_Behaviour : StateBehaviour
  {
  }
}
