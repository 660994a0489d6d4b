using System;

namespace Quantum
{
  /// <summary>One course of the escape room: the chapter it belongs to and the level it loads.</summary>
  [Serializable]
  public class EscapeRoomCourse
  {
    public HashString ID;
    public HashString LevelToLoad;
    public string LayoutToLoad;
  }
}
