using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class PlayCameraShake_Behaviour : StateBehaviour
  {
  }
}
