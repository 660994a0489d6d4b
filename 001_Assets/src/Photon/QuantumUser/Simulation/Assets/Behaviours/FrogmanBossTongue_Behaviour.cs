using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class FrogmanBossTongue_Behaviour : StateBehaviour
  {
  }
}
