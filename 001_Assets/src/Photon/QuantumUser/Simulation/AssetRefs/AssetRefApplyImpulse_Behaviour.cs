using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefApplyImpulse_Behaviour : IAssetRef<ApplyImpulse_Behaviour>, IEquatable<AssetRefApplyImpulse_Behaviour>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<ApplyImpulse_Behaviour>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefApplyImpulse_Behaviour(ApplyImpulse_Behaviour value) => new AssetRefApplyImpulse_Behaviour { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<ApplyImpulse_Behaviour>(AssetRefApplyImpulse_Behaviour value) => new AssetRef<ApplyImpulse_Behaviour>(value.Id);

    public static bool operator ==(AssetRefApplyImpulse_Behaviour a, AssetRefApplyImpulse_Behaviour b) => a.Id == b.Id;

    public static bool operator !=(AssetRefApplyImpulse_Behaviour a, AssetRefApplyImpulse_Behaviour b) => a.Id != b.Id;

    public bool Equals(AssetRefApplyImpulse_Behaviour other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefApplyImpulse_Behaviour other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
