using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ExperienceEventData
  {
    public QString64 ID;
    public int Count;
  }
}
