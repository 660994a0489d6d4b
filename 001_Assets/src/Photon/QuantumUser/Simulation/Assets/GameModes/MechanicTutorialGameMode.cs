using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class MechanicTutorialGameMode : SpeedRunnersBaseGameMode
  {
    public HashString LevelToLoad;
    public MechanicTutorialSection[] Sections;

    public static bool TryFindManager(Frame frame, out MechanicTutorialGameModeManager* mechanicTutorialGameModeManager)
    {
      ComponentFilter<MechanicTutorialGameModeManager> filter = frame.Filter<MechanicTutorialGameModeManager>();
      return filter.NextUnsafe(out _, out mechanicTutorialGameModeManager);
    }
  }
}
