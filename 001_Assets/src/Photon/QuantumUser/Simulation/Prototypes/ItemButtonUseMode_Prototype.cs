using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ItemButtonUseMode))]
  public struct ItemButtonUseMode_Prototype
  {
    public int Value;

    public static implicit operator ItemButtonUseMode(ItemButtonUseMode_Prototype value) => (ItemButtonUseMode)value.Value;

    public static implicit operator ItemButtonUseMode_Prototype(ItemButtonUseMode value) => new ItemButtonUseMode_Prototype { Value = (int)value };
  }
}
