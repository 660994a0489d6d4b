using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ModifyBlastzone_Behaviour : StateBehaviour
  {
  }
}
