using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class HookLaunch_Behaviour : StateBehaviour
  {
  }
}
