using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Stunned_Behaviour : StateBehaviour
  {
  }
}
