using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DropEntity_Behaviour : StateBehaviour
  {
  }
}
