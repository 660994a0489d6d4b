using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CollectorsGameMode : RaceGameMode
  {
    public static bool TryFindCollectorsModeManager(Frame frame, out CollectorsGameModeManager* collectorsGameModeManager)
    {
      ComponentFilter<CollectorsGameModeManager> filter = frame.Filter<CollectorsGameModeManager>();
      return filter.NextUnsafe(out _, out collectorsGameModeManager);
    }
  }
}
