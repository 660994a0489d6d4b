using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class Slide_Behaviour : StateBehaviour
  {
  }
}
