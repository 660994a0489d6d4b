using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ItemUseCheck_Behaviour : StateBehaviour
  {
  }
}
