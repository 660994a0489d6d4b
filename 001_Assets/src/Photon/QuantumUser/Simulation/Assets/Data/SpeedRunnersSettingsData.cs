using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersSettingsData : AssetObject
  {
    public SimpleAABB DefaultViewPort;
    public FPVector2 SinglePlayerCameraOffset;
    public FP SinglePlayerMovementSmoothing;
    public FP MaxBoostVelocity;
    public FP MinZoom;
    public FP MaxZoom;
    public FP ZoomInSpeed;
    public FP ZoomOutSpeed;
    public string SuddenDeathActivationSFX_ID;
  }
}
