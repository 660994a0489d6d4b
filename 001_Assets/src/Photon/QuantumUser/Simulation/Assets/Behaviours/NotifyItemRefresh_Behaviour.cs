using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class NotifyItemRefresh_Behaviour : StateBehaviour
  {
  }
}
