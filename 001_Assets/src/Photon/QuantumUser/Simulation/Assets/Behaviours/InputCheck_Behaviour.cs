using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class InputCheck_Behaviour : StateBehaviour
  {
  }
}
