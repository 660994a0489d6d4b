using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SuperBoostDirection))]
  public struct SuperBoostDirection_Prototype
  {
    public int Value;

    public static implicit operator SuperBoostDirection(SuperBoostDirection_Prototype value) => (SuperBoostDirection)value.Value;

    public static implicit operator SuperBoostDirection_Prototype(SuperBoostDirection value) => new SuperBoostDirection_Prototype { Value = (int)value };
  }
}
