using System;

namespace Quantum
{
  [Serializable]
  public abstract unsafe partial class BaseGameMode : AssetObject
  {
    public HashString ID;

    /// <summary>Whether the character still takes part in the match.</summary>
    public virtual bool IsCharacterAlive(Frame frame, EntityRef entity)
    {
      return frame.Exists(entity);
    }
  }
}
