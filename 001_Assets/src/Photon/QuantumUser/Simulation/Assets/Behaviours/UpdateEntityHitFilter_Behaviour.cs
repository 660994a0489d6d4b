using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateEntityHitFilter_Behaviour : StateBehaviour
  {
  }
}
