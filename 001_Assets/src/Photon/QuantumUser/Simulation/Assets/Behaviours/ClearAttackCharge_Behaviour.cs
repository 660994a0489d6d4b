using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ClearAttackCharge_Behaviour : StateBehaviour
  {
  }
}
