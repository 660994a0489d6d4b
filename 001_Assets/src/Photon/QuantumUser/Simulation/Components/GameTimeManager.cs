using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct GameTimeManager : IComponent
  {
    public FP GameSpeed;
    public QBoolean Paused;

    public static bool TryFind(Frame frame, out GameTimeManager* gameTimeManager)
    {
      ComponentFilter<GameTimeManager> filter = frame.Filter<GameTimeManager>();
      return filter.NextUnsafe(out _, out gameTimeManager);
    }
  }
}
