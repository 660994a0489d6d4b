using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersKnockedOut_Behaviour : StateBehaviour
  {
  }
}
