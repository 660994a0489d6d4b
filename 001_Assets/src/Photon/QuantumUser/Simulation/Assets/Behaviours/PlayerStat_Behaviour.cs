using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlayerStat_Behaviour : StateBehaviour
  {
  }
}
