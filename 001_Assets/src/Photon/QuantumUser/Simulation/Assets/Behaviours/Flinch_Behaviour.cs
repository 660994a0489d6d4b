using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Flinch_Behaviour : StateBehaviour
  {
  }
}
