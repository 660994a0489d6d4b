using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StellarCharacter : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public int CharacterID;
    public QString64 PlayerID;
    public PlayerRef PlayerRef;
    public int PartnerCharacterIndex;
    public int SpawnOrder;
    public QString64 Nickname;
    public QBoolean StartDisabled;
  }
}
