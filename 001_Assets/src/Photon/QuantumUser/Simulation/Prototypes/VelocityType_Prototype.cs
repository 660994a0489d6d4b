using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VelocityType))]
  public struct VelocityType_Prototype
  {
    public int Value;

    public static implicit operator VelocityType(VelocityType_Prototype value) => (VelocityType)value.Value;

    public static implicit operator VelocityType_Prototype(VelocityType value) => new VelocityType_Prototype { Value = (int)value };
  }
}
