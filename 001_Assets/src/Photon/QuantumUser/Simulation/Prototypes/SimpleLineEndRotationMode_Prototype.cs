using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SimpleLineEndRotationMode))]
  public struct SimpleLineEndRotationMode_Prototype
  {
    public int Value;

    public static implicit operator SimpleLineEndRotationMode(SimpleLineEndRotationMode_Prototype value) => (SimpleLineEndRotationMode)value.Value;

    public static implicit operator SimpleLineEndRotationMode_Prototype(SimpleLineEndRotationMode value) => new SimpleLineEndRotationMode_Prototype { Value = (int)value };
  }
}
