using System;

namespace Quantum
{
  [Serializable]
  public class PlayAnimationInfo
  {
    public HashString Animation;
  }
}
