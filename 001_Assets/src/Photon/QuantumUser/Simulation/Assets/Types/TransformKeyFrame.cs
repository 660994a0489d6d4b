using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public struct TransformKeyFrame
  {
    public FPVector2 Position;
    public FP Rotation;
  }
}
