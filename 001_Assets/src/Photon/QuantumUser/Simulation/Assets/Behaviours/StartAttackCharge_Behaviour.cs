using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StartAttackCharge_Behaviour : StateBehaviour
  {
  }
}
