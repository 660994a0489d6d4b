using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class TransformKeyFramesData : AssetObject
  {
    public TransformKeyFrame[] TransformKeyFrames;
  }
}
