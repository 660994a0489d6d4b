using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RespawnDirection))]
  public struct RespawnDirection_Prototype
  {
    public int Value;

    public static implicit operator RespawnDirection(RespawnDirection_Prototype value) => (RespawnDirection)value.Value;

    public static implicit operator RespawnDirection_Prototype(RespawnDirection value) => new RespawnDirection_Prototype { Value = (int)value };
  }
}
