using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PrintMessage_Behaviour : StateBehaviour
  {
  }
}
