using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ModifyCameraManagerData_Behaviour : StateBehaviour
  {
  }
}
