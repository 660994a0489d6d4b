using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(JumpType))]
  public struct JumpType_Prototype
  {
    public int Value;

    public static implicit operator JumpType(JumpType_Prototype value) => (JumpType)value.Value;

    public static implicit operator JumpType_Prototype(JumpType value) => new JumpType_Prototype { Value = (int)value };
  }
}
