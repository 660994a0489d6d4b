using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ExecuteGroup_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
