using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupInvincibility_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
