using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Play1DBlendspace_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
