using System;

namespace Quantum
{
  [Serializable]
  public struct BakedObjectBlendShape
  {
    public int MeshHash;
    public int BlendShapesHash;
    public float Value;
  }
}
