using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CheckGrabbableEntities_Behaviour : StateBehaviour
  {
  }
}
