using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(WallSnapDirection))]
  public struct WallSnapDirection_Prototype
  {
    public int Value;

    public static implicit operator WallSnapDirection(WallSnapDirection_Prototype value) => (WallSnapDirection)value.Value;

    public static implicit operator WallSnapDirection_Prototype(WallSnapDirection value) => new WallSnapDirection_Prototype { Value = (int)value };
  }
}
