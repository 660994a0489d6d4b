using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DisableEntity_Behaviour : StateBehaviour
  {
  }
}
