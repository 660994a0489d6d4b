using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Run_Behaviour : StateBehaviour
  {
  }
}
