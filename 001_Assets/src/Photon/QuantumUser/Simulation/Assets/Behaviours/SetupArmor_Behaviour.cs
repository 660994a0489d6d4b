using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupArmor_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
