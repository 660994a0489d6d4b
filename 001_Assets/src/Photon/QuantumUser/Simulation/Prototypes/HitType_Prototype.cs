using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HitType))]
  public struct HitType_Prototype
  {
    public int Value;

    public static implicit operator HitType(HitType_Prototype value) => (HitType)value.Value;

    public static implicit operator HitType_Prototype(HitType value) => new HitType_Prototype { Value = (int)value };
  }
}
