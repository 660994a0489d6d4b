using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlaySubAnimation_Behaviour : StateBehaviour
  {
  }
}
