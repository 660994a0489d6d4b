using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class HitLagOverride_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
