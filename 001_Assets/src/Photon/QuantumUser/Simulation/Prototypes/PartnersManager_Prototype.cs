using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PartnersManager))]
  public unsafe class PartnersManager_Prototype : ComponentPrototype<PartnersManager>
  {
    public int CurrentCharacterIndex;
    public QBoolean CharacterSwapAllowed;
    public FP CharacterSwapCooldown;
    [DynamicCollection]
    public MapEntityId[] CharacterEntities = Array.Empty<MapEntityId>();

    public override void Materialize(FrameBase frame, ref PartnersManager result, in PrototypeMaterializationContext context)
    {
      result.CurrentCharacterIndex = CurrentCharacterIndex;
      result.CharacterSwapAllowed = CharacterSwapAllowed;
      result.CharacterSwapCooldown = CharacterSwapCooldown;
      result.CharacterEntities = PrototypeLists.Materialize(frame, CharacterEntities, in context);
    }
  }
}
