using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GrabMode))]
  public struct GrabMode_Prototype
  {
    public int Value;

    public static implicit operator GrabMode(GrabMode_Prototype value) => (GrabMode)value.Value;

    public static implicit operator GrabMode_Prototype(GrabMode value) => new GrabMode_Prototype { Value = (int)value };
  }
}
