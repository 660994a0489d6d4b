using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CheckForTech_Behaviour : StateBehaviour
  {
  }
}
