using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VelocityModifierCondition))]
  public struct VelocityModifierCondition_Prototype
  {
    public int Value;

    public static implicit operator VelocityModifierCondition(VelocityModifierCondition_Prototype value) => (VelocityModifierCondition)value.Value;

    public static implicit operator VelocityModifierCondition_Prototype(VelocityModifierCondition value) => new VelocityModifierCondition_Prototype { Value = (int)value };
  }
}
