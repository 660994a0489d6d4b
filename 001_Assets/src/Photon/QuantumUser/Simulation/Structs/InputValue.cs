using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct InputValue
  {
    public const int SIZE = 8;

  }
}
