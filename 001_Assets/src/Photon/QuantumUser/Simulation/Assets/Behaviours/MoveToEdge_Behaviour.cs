using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class MoveToEdge_Behaviour : StateBehaviour
  {
  }
}
