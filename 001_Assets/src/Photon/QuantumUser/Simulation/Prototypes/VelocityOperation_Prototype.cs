using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VelocityOperation))]
  public struct VelocityOperation_Prototype
  {
    public int Value;

    public static implicit operator VelocityOperation(VelocityOperation_Prototype value) => (VelocityOperation)value.Value;

    public static implicit operator VelocityOperation_Prototype(VelocityOperation value) => new VelocityOperation_Prototype { Value = (int)value };
  }
}
