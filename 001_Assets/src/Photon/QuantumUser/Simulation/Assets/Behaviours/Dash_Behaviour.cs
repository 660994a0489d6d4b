using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Dash_Behaviour : StateBehaviour
  {
  }
}
