using System;

namespace Quantum
{
  [Serializable]
  public struct AssetRefAnimationBakedJointsData : IAssetRef<AnimationBakedJointsData>, IEquatable<AssetRefAnimationBakedJointsData>
  {
    public const int SIZE = 8;

    public AssetGuid Id;

    AssetGuid IAssetRef<AnimationBakedJointsData>.Id => Id;

    public bool IsValid => Id.IsValid;

    public static implicit operator AssetRefAnimationBakedJointsData(AnimationBakedJointsData value) => new AssetRefAnimationBakedJointsData { Id = value == null ? default : value.Guid };

    public static implicit operator AssetRef<AnimationBakedJointsData>(AssetRefAnimationBakedJointsData value) => new AssetRef<AnimationBakedJointsData>(value.Id);

    public static bool operator ==(AssetRefAnimationBakedJointsData a, AssetRefAnimationBakedJointsData b) => a.Id == b.Id;

    public static bool operator !=(AssetRefAnimationBakedJointsData a, AssetRefAnimationBakedJointsData b) => a.Id != b.Id;

    public bool Equals(AssetRefAnimationBakedJointsData other) => Id == other.Id;

    public override bool Equals(object obj) => obj is AssetRefAnimationBakedJointsData other && Id == other.Id;

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => AssetRef.ToString(Id);
  }
}
