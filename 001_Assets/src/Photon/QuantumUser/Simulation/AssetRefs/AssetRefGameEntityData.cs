using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefGameEntityData : IAssetRef<GameEntityData>, IEquatable<AssetRefGameEntityData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<GameEntityData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefGameEntityData(GameEntityData value) => new AssetRefGameEntityData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<GameEntityData>(AssetRefGameEntityData value) => new AssetRef<GameEntityData>(value.Id);

    public static bool operator ==(AssetRefGameEntityData a, AssetRefGameEntityData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefGameEntityData a, AssetRefGameEntityData b) => a.Id != b.Id;

    public bool Equals(AssetRefGameEntityData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefGameEntityData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
