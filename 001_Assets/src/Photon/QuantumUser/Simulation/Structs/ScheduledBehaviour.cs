using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ScheduledBehaviour
  {
  }
}
