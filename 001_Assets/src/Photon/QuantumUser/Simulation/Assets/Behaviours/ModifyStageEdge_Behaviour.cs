using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ModifyStageEdge_Behaviour : StateBehaviour
  {
  }
}
