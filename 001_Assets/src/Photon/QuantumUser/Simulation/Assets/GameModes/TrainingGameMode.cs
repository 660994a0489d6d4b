using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class TrainingGameMode : RaceGameMode
  {
    public static bool TryFindTrainingModeManager(Frame frame, out TrainingGameModeManager* trainingGameModeManager)
    {
      ComponentFilter<TrainingGameModeManager> filter = frame.Filter<TrainingGameModeManager>();
      return filter.NextUnsafe(out _, out trainingGameModeManager);
    }
  }
}
