using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class BoostFillerUpdate_Behaviour : StateBehaviour
  {
  }
}
