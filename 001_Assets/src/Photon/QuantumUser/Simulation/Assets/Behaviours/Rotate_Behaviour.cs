using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Rotate_Behaviour : StateBehaviourWithEndFrame
  {
  }
}
