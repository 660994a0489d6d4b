using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class EscapeRoomGameMode : SpeedRunnersBaseGameMode
  {
    public EscapeRoomCourse[] Courses;

    public static bool TryFindManager(Frame frame, out EscapeRoomGameModeManager* escapeRoomGameModeManager)
    {
      ComponentFilter<EscapeRoomGameModeManager> filter = frame.Filter<EscapeRoomGameModeManager>();
      return filter.NextUnsafe(out _, out escapeRoomGameModeManager);
    }
  }
}
