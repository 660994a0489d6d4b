using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CameraManagerData : AssetObject
  {
    public SimpleAABB StageCameraBounds;
    public FP ProjectionOffset;
    public bool ApplyInterpolation;
    public FP PositionInterpolationSpeed;
    public FP ZoomInterpolationSpeed;
    public bool TiltCamera;
    public float TiltXAngle;
    public float TiltFactor;
    public float TiltMaxAngle;
    public float TiltSpeed;
  }
}
