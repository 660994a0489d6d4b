using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CheckSlopeSurfSetup_Behaviour : StateBehaviour
  {
  }
}
