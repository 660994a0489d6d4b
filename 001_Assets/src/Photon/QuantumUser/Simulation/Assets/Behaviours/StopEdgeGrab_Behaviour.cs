using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StopEdgeGrab_Behaviour : StateBehaviour
  {
  }
}
