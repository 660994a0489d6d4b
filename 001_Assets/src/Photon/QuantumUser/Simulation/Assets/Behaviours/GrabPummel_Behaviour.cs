using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GrabPummel_Behaviour : StateBehaviour
  {
  }
}
