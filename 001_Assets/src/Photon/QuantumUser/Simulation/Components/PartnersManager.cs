using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PartnersManager : IComponent
  {
    public int CurrentCharacterIndex;
    public QBoolean CharacterSwapAllowed;
    public FP CharacterSwapCooldown;
    public QListPtr<EntityRef> CharacterEntities;
  }
}
