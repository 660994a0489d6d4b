using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SetParameterSFX_Behaviour : StateBehaviour
  {
  }
}
