using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RuntimeStatusEffect
  {
    public EntityRef OriginEntity;
    public int NameId;
    public int Type;
    public int OriginId;
    public AssetRefStatusEffectBase StatusEffectData;
    public FP RemainingFrames;
  }
}
