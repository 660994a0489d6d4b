using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Jump_Behaviour : StateBehaviour
  {
  }
}
