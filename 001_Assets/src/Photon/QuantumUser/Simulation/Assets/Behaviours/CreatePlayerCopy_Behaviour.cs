using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CreatePlayerCopy_Behaviour : StateBehaviour
  {
  }
}
