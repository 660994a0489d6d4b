using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GrabLaunch_Behaviour : StateBehaviour
  {
  }
}
