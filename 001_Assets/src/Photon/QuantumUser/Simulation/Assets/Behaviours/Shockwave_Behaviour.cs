using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Shockwave_Behaviour : StateBehaviour
  {
  }
}
