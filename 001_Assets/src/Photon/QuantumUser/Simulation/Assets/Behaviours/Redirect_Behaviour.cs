using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Redirect_Behaviour : StateBehaviour
  {
  }
}
