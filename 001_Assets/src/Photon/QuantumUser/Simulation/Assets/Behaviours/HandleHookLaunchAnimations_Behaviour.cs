using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class HandleHookLaunchAnimations_Behaviour : StateBehaviour
  {
  }
}
