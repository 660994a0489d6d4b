using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class LapsRaceGameMode : RaceGameMode
  {
    public int LapsToFinish;
  }
}
