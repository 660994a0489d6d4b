using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefGrabData : IAssetRef<GrabData>, IEquatable<AssetRefGrabData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<GrabData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefGrabData(GrabData value) => new AssetRefGrabData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<GrabData>(AssetRefGrabData value) => new AssetRef<GrabData>(value.Id);

    public static bool operator ==(AssetRefGrabData a, AssetRefGrabData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefGrabData a, AssetRefGrabData b) => a.Id != b.Id;

    public bool Equals(AssetRefGrabData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefGrabData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
