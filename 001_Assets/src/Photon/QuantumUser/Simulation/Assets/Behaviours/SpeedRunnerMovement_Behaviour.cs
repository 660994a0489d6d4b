using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnerMovement_Behaviour : StateBehaviour
  {
  }
}
