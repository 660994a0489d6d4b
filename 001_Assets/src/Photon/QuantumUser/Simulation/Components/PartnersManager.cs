using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PartnersManager : IComponent
  {
    public int CurrentCharacterIndex;
    public QBoolean CharacterSwapAllowed;
    public FP CharacterSwapCooldown;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> CharacterEntities;
  }
}
