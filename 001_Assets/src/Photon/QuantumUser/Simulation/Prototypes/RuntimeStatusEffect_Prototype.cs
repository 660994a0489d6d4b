using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RuntimeStatusEffect))]
  public unsafe class RuntimeStatusEffect_Prototype : IStructPrototype<RuntimeStatusEffect>
  {
    public MapEntityId OriginEntity;
    public int NameId;
    public int Type;
    public int OriginId;
    public AssetRefStatusEffectBase StatusEffectData;
    public FP RemainingFrames;

    public void Materialize(FrameBase frame, ref RuntimeStatusEffect result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(OriginEntity, in context, out result.OriginEntity);
      result.NameId = NameId;
      result.Type = Type;
      result.OriginId = OriginId;
      result.StatusEffectData = StatusEffectData;
      result.RemainingFrames = RemainingFrames;
    }
  }
}
