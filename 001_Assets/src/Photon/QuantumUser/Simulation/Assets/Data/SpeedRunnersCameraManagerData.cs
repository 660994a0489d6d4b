using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersCameraManagerData : CameraManagerData
  {
  }
}
