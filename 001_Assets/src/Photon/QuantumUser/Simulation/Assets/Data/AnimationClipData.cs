using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class AnimationClipData : AssetObject
  {
    public int ClipIndex;
    public HashString ClipName;
    public FP Duration;
    public BakedVisibilityFrame[] BakedVisibilityData;
    public BakedBlendShapeFrame[] BakedBlendShapeData;

    /// <summary>The last baked frame at or before the animation frame; -1 if there is none.</summary>
    public int GetClosestBakedVisibilityFrame(int animationFrame)
    {
      return GetClosestBakedFrame(animationFrame, Array.ConvertAll(BakedVisibilityData ?? Array.Empty<BakedVisibilityFrame>(), baked => baked.Frame));
    }

    /// <summary>The last baked frame at or before the animation frame; -1 if there is none.</summary>
    public int GetClosestBakedBlendShapeFrame(int animationFrame)
    {
      return GetClosestBakedFrame(animationFrame, Array.ConvertAll(BakedBlendShapeData ?? Array.Empty<BakedBlendShapeFrame>(), baked => baked.Frame));
    }

    private static int GetClosestBakedFrame(int animationFrame, int[] bakedFrames)
    {
      int closest = -1;
      foreach (int frame in bakedFrames)
      {
        if (frame <= animationFrame && frame > closest)
        {
          closest = frame;
        }
      }
      return closest;
    }
  }
}
