using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ApplyKinematicMotion_Behaviour : StateBehaviour
  {
  }
}
