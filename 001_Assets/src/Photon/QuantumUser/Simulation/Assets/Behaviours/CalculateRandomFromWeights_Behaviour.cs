using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CalculateRandomFromWeights_Behaviour : StateBehaviour
  {
  }
}
