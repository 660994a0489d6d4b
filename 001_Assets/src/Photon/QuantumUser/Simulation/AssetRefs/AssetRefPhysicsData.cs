using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefPhysicsData : IAssetRef<PhysicsData>, IEquatable<AssetRefPhysicsData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<PhysicsData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefPhysicsData(PhysicsData value) => new AssetRefPhysicsData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<PhysicsData>(AssetRefPhysicsData value) => new AssetRef<PhysicsData>(value.Id);

    public static bool operator ==(AssetRefPhysicsData a, AssetRefPhysicsData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefPhysicsData a, AssetRefPhysicsData b) => a.Id != b.Id;

    public bool Equals(AssetRefPhysicsData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefPhysicsData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
