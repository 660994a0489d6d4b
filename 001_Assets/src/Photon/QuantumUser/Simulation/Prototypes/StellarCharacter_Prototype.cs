using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StellarCharacter))]
  public unsafe class StellarCharacter_Prototype : ComponentPrototype<StellarCharacter>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    public EStellarCharacterId CharacterID;
    [MaxStringByteCount(62, "Unicode")]
    public string PlayerID;
    public PlayerRef PlayerRef;
    public int PartnerCharacterIndex;
    public int SpawnOrder;
    [MaxStringByteCount(62, "UTF-8")]
    public string Nickname;
    public QBoolean StartDisabled;

    public override void Materialize(FrameBase frame, ref StellarCharacter result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.CharacterID = (int)CharacterID;
      result.PlayerID = PlayerID;
      result.PlayerRef = PlayerRef;
      result.PartnerCharacterIndex = PartnerCharacterIndex;
      result.SpawnOrder = SpawnOrder;
      result.Nickname = Nickname;
      result.StartDisabled = StartDisabled;
    }
  }
}
