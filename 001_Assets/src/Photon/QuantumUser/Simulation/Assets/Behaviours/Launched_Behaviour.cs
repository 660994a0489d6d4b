using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Launched_Behaviour : StateBehaviour
  {
  }
}
