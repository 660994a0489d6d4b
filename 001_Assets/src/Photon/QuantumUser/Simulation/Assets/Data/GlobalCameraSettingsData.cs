using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GlobalCameraSettingsData : AssetObject
  {
    public FP FOV;
  }
}
