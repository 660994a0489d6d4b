using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefStateMachineData : IAssetRef<StateMachineData>, IEquatable<AssetRefStateMachineData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<StateMachineData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefStateMachineData(StateMachineData value) => new AssetRefStateMachineData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<StateMachineData>(AssetRefStateMachineData value) => new AssetRef<StateMachineData>(value.Id);

    public static bool operator ==(AssetRefStateMachineData a, AssetRefStateMachineData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefStateMachineData a, AssetRefStateMachineData b) => a.Id != b.Id;

    public bool Equals(AssetRefStateMachineData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefStateMachineData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
