using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ThrowEntity_Behaviour : StateBehaviour
  {
  }
}
