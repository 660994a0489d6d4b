using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GameEntityType))]
  public struct GameEntityType_Prototype
  {
    public int Value;

    public static implicit operator GameEntityType(GameEntityType_Prototype value) => (GameEntityType)value.Value;

    public static implicit operator GameEntityType_Prototype(GameEntityType value) => new GameEntityType_Prototype { Value = (int)value };
  }
}
