using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SimpleHurt_Behaviour : StateBehaviour
  {
  }
}
