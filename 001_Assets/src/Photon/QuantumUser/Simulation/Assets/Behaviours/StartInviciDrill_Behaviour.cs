using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StartInviciDrill_Behaviour : StateBehaviour
  {
  }
}
