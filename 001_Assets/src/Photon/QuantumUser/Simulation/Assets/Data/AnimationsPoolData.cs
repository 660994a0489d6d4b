using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class AnimationsPoolData : AssetObject
  {
    public AssetRef<AnimationClipData>[] Clips;

    public bool TryGetClipFromIndex(Frame frame, int clipIndex, out AnimationClipData clipData)
    {
      foreach (AssetRef<AnimationClipData> clipRef in Clips ?? Array.Empty<AssetRef<AnimationClipData>>())
      {
        if (frame.TryFindAsset(clipRef, out clipData) && clipData.ClipIndex == clipIndex)
        {
          return true;
        }
      }
      clipData = null;
      return false;
    }

    public bool TryGetClipFromHash(Frame frame, int clipNameHash, out AnimationClipData clipData)
    {
      foreach (AssetRef<AnimationClipData> clipRef in Clips ?? Array.Empty<AssetRef<AnimationClipData>>())
      {
        if (frame.TryFindAsset(clipRef, out clipData) && clipData.ClipName.Hash == clipNameHash)
        {
          return true;
        }
      }
      clipData = null;
      return false;
    }
  }
}
