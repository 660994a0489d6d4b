using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefStatusEffectBase : IAssetRef<StatusEffectBase>, IEquatable<AssetRefStatusEffectBase>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<StatusEffectBase>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefStatusEffectBase(StatusEffectBase value) => new AssetRefStatusEffectBase { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<StatusEffectBase>(AssetRefStatusEffectBase value) => new AssetRef<StatusEffectBase>(value.Id);

    public static bool operator ==(AssetRefStatusEffectBase a, AssetRefStatusEffectBase b) => a.Id == b.Id;

    public static bool operator !=(AssetRefStatusEffectBase a, AssetRefStatusEffectBase b) => a.Id != b.Id;

    public bool Equals(AssetRefStatusEffectBase other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefStatusEffectBase other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
