using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ExecuteGroupOnLinecastHit_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
