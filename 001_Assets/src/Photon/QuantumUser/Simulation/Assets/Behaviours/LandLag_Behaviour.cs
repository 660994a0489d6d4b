using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class LandLag_Behaviour : StateBehaviour
  {
  }
}
