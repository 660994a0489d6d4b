using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class RocketLauncher_Behaviour : StateBehaviour
  {
  }
}
