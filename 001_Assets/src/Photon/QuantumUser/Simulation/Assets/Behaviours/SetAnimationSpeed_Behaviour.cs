using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetAnimationSpeed_Behaviour : StateBehaviour
  {
  }
}
