using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class ForceCameraTargetPosition_Behaviour : StateBehaviour
  {
  }
}
