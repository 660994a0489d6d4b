using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateEdgeGrabBox_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
