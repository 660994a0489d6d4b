using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GrabDirection))]
  public struct GrabDirection_Prototype
  {
    public int Value;

    public static implicit operator GrabDirection(GrabDirection_Prototype value) => (GrabDirection)value.Value;

    public static implicit operator GrabDirection_Prototype(GrabDirection value) => new GrabDirection_Prototype { Value = (int)value };
  }
}
