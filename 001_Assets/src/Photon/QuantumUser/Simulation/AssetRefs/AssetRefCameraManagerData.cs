using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefCameraManagerData : IAssetRef<CameraManagerData>, IEquatable<AssetRefCameraManagerData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<CameraManagerData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefCameraManagerData(CameraManagerData value) => new AssetRefCameraManagerData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<CameraManagerData>(AssetRefCameraManagerData value) => new AssetRef<CameraManagerData>(value.Id);

    public static bool operator ==(AssetRefCameraManagerData a, AssetRefCameraManagerData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefCameraManagerData a, AssetRefCameraManagerData b) => a.Id != b.Id;

    public bool Equals(AssetRefCameraManagerData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefCameraManagerData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
