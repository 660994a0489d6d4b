using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CollectorTreasureTriggered_Behaviour : StateBehaviour
  {
  }
}
