using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ModifyContinuousRotation_Behaviour : StateBehaviour
  {
  }
}
