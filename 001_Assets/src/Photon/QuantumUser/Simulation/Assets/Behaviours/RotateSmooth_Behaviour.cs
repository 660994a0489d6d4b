using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class RotateSmooth_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
