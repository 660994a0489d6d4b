using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetAnimationWeight_Behaviour : StateBehaviour
  {
  }
}
