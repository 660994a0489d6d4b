/*
 * Converts partner manager settings into its simulation prototype. Each character entity reference
 * becomes a MapEntityId in the same order, and the index, swap flag and cooldown are copied
 * unchanged.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.PartnersManager))]
  [System.Serializable]
  public unsafe class PartnersManager_Prototype : PrototypeAdapter<Quantum.Prototypes.PartnersManager_Prototype>
  {
    public int CurrentCharacterIndex;
    public QBoolean CharacterSwapAllowed;
    public FP CharacterSwapCooldown;

    public sealed override Quantum.Prototypes.PartnersManager_Prototype Convert(EntityPrototypeConverter converter) =>
      new () { CharacterEntities = System.Array.ConvertAll(CharacterEntities, x => { converter.Convert(x, out MapEntityId result); return result; }), CurrentCharacterIndex = CurrentCharacterIndex, CharacterSwapAllowed = CharacterSwapAllowed, CharacterSwapCooldown = CharacterSwapCooldown };

    /// <summary>
    /// Starts empty so ConvertAll always gets a non-null array; an empty list converts to an empty
    /// id array.
    /// </summary>
    [Inspector.DynamicCollection]
    [LocalReference]
    public global::EntityPrototype[] CharacterEntities = System.Array.Empty<global::EntityPrototype>();
  }
}
