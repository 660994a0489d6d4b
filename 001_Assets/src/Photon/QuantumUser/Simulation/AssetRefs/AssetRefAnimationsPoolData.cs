using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefAnimationsPoolData : IAssetRef<AnimationsPoolData>, IEquatable<AssetRefAnimationsPoolData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<AnimationsPoolData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefAnimationsPoolData(AnimationsPoolData value) => new AssetRefAnimationsPoolData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<AnimationsPoolData>(AssetRefAnimationsPoolData value) => new AssetRef<AnimationsPoolData>(value.Id);

    public static bool operator ==(AssetRefAnimationsPoolData a, AssetRefAnimationsPoolData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefAnimationsPoolData a, AssetRefAnimationsPoolData b) => a.Id != b.Id;

    public bool Equals(AssetRefAnimationsPoolData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefAnimationsPoolData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
