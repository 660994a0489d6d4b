using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class BossFightGameMode : SpeedRunnersBaseGameMode
  {
  }
}
