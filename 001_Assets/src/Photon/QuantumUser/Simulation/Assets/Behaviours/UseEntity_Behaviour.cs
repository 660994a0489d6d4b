using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UseEntity_Behaviour : StateBehaviour
  {
  }
}
