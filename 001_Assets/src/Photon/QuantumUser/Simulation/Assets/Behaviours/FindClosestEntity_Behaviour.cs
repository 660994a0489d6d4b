using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class FindClosestEntity_Behaviour : StateBehaviour
  {
  }
}
