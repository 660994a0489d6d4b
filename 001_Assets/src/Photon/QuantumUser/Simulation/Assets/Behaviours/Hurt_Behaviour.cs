using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Hurt_Behaviour : StateBehaviour
  {
  }
}
