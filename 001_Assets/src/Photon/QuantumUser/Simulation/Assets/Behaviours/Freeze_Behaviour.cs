using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Freeze_Behaviour : StateBehaviour
  {
  }
}
