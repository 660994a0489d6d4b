using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupHitBoxes_Behaviour : StateBehaviour
  {
  }
}
