using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RunningDirection))]
  public struct RunningDirection_Prototype
  {
    public int Value;

    public static implicit operator RunningDirection(RunningDirection_Prototype value) => (RunningDirection)value.Value;

    public static implicit operator RunningDirection_Prototype(RunningDirection value) => new RunningDirection_Prototype { Value = (int)value };
  }
}
