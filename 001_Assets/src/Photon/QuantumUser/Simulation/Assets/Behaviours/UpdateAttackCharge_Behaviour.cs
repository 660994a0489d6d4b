using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateAttackCharge_Behaviour : StateBehaviour
  {
  }
}
