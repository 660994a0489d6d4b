using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class DisableAIVolume_Behaviour : StateBehaviour
  {
  }
}
