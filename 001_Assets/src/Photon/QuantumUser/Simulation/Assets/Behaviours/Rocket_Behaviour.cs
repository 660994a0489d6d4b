using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Rocket_Behaviour : StateBehaviour
  {
  }
}
