using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlayAnimation_Behaviour : StateBehaviour
  {
    public PlayAnimationInfo[] Animations;
  }
}
