using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupHitBoxesFromLinecast_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
