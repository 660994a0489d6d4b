using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PlayerManager : IComponent
  {
    public PlayerRef PlayerRef;
    public QString64 PlayerID;

    public string GetPlayerID() => PlayerID;

    /// <summary>The manager of the player that controls the character.</summary>
    public static bool TryFind(Frame frame, EntityRef character, out PlayerManager* playerManager, out EntityRef playerManagerEntity)
    {
      if (frame.Unsafe.TryGetPointer(character, out StellarCharacter* stellarCharacter))
      {
        ComponentFilter<PlayerManager> filter = frame.Filter<PlayerManager>();
        while (filter.NextUnsafe(out playerManagerEntity, out playerManager))
        {
          if (playerManager->PlayerID == stellarCharacter->PlayerID)
          {
            return true;
          }
        }
      }
      playerManager = null;
      playerManagerEntity = EntityRef.None;
      return false;
    }
  }
}
