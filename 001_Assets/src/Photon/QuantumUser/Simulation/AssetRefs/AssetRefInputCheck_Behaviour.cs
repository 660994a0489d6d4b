using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefInputCheck_Behaviour : IAssetRef<InputCheck_Behaviour>, IEquatable<AssetRefInputCheck_Behaviour>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<InputCheck_Behaviour>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefInputCheck_Behaviour(InputCheck_Behaviour value) => new AssetRefInputCheck_Behaviour { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<InputCheck_Behaviour>(AssetRefInputCheck_Behaviour value) => new AssetRef<InputCheck_Behaviour>(value.Id);

    public static bool operator ==(AssetRefInputCheck_Behaviour a, AssetRefInputCheck_Behaviour b) => a.Id == b.Id;

    public static bool operator !=(AssetRefInputCheck_Behaviour a, AssetRefInputCheck_Behaviour b) => a.Id != b.Id;

    public bool Equals(AssetRefInputCheck_Behaviour other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefInputCheck_Behaviour other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
