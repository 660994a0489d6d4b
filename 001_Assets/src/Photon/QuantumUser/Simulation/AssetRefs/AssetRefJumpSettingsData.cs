using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefJumpSettingsData : IAssetRef<JumpSettingsData>, IEquatable<AssetRefJumpSettingsData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<JumpSettingsData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefJumpSettingsData(JumpSettingsData value) => new AssetRefJumpSettingsData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<JumpSettingsData>(AssetRefJumpSettingsData value) => new AssetRef<JumpSettingsData>(value.Id);

    public static bool operator ==(AssetRefJumpSettingsData a, AssetRefJumpSettingsData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefJumpSettingsData a, AssetRefJumpSettingsData b) => a.Id != b.Id;

    public bool Equals(AssetRefJumpSettingsData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefJumpSettingsData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
