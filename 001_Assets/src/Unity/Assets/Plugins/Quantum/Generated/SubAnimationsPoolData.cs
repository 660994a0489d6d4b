using Quantum;

/// <summary>The clips of one sub-animator (a rig that plays its own animations beside the character's).</summary>
[System.Serializable]
public class SubAnimationsPoolData
{
  public HashString SubAnimationID;
  public AnimationClipDataAsset[] ClipsData = new AnimationClipDataAsset[0];

  public bool TryGetClipFromIndex(Frame frame, int clipIndex, out AnimationClipData clipData)
  {
    for (int i = 0; i < ClipsData.Length; i++)
    {
      if (ClipsData[i] != null && ClipsData[i].Settings != null && ClipsData[i].Settings.ClipIndex == clipIndex)
      {
        clipData = ClipsData[i].Settings;
        return true;
      }
    }
    clipData = null;
    return false;
  }
}
