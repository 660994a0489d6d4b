using System;

namespace Quantum
{
  /// <summary>The objects' blend shapes at one baked frame of a clip.</summary>
  [Serializable]
  public class BakedBlendShapeFrame
  {
    public int Frame;
    public BakedObjectBlendShape[] ObjectsBlendShapesData;
  }
}
