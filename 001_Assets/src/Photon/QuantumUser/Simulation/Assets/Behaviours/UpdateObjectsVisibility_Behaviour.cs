using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class UpdateObjectsVisibility_Behaviour : StateBehaviour
  {
  }
}
