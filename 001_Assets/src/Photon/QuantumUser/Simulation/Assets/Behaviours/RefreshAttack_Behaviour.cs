using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class RefreshAttack_Behaviour : StateBehaviour
  {
  }
}
