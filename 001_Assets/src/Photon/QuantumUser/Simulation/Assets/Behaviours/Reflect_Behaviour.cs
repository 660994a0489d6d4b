using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Reflect_Behaviour : StateBehaviour
  {
  }
}
