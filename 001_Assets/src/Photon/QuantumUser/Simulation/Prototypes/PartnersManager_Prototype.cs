using System;
using Photon.Deterministic;
using Quantum.Collections;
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
      if (CharacterEntities != null && CharacterEntities.Length > 0)
      {
        QList<EntityRef> list = frame.AllocateList<EntityRef>(CharacterEntities.Length);
        for (int i = 0; i < CharacterEntities.Length; i++)
        {
          PrototypeValidator.FindMapEntity(CharacterEntities[i], in context, out EntityRef item);
          list.Add(item);
        }
        result.CharacterEntities = list;
      }
    }
  }
}
