using System;

namespace Quantum
{
  /// <summary>The objects' visibility at one baked frame of a clip.</summary>
  [Serializable]
  public class BakedVisibilityFrame
  {
    public int Frame;
    public BakedObjectVisibility[] ObjectsVisibilityData;
  }
}
