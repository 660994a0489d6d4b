using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DestroyEntity_Behaviour : StateBehaviour
  {
  }
}
