using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(InputFlag))]
  public struct InputFlag_Prototype
  {
    public int Value;

    public static implicit operator InputFlag(InputFlag_Prototype value) => (InputFlag)value.Value;

    public static implicit operator InputFlag_Prototype(InputFlag value) => new InputFlag_Prototype { Value = (int)value };
  }
}
