using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class BossRocket_Behaviour : StateBehaviour
  {
  }
}
