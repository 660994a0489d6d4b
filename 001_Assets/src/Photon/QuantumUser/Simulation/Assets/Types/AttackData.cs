using System;

namespace Quantum
{
  [Serializable]
  public class AttackData
  {
    public HashString ID;
  }
}
