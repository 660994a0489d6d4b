using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class RunTurn_Behaviour : StateBehaviour
  {
  }
}
