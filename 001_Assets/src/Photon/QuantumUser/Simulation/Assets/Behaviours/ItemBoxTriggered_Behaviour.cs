using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ItemBoxTriggered_Behaviour : StateBehaviour
  {
  }
}
