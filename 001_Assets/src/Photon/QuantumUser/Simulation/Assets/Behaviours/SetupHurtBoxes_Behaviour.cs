using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetupHurtBoxes_Behaviour : StateBehaviour
  {
  }
}
