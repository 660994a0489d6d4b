using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpawnEntity_Behaviour : StateBehaviour
  {
  }
}
