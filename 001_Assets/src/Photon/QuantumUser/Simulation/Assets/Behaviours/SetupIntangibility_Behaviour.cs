using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupIntangibility_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
