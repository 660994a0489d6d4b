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
      int closest = -1;
      foreach (BakedVisibilityFrame baked in BakedVisibilityData ?? Array.Empty<BakedVisibilityFrame>())
      {
        if (baked.Frame <= animationFrame && baked.Frame > closest)
        {
          closest = baked.Frame;
        }
      }
      return closest;
    }

    /// <summary>The last baked frame at or before the animation frame; -1 if there is none.</summary>
    public int GetClosestBakedBlendShapeFrame(int animationFrame)
    {
      int closest = -1;
      foreach (BakedBlendShapeFrame baked in BakedBlendShapeData ?? Array.Empty<BakedBlendShapeFrame>())
      {
        if (baked.Frame <= animationFrame && baked.Frame > closest)
        {
          closest = baked.Frame;
        }
      }
      return closest;
    }
  }
}
