using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HazardSpawnDirection))]
  public struct HazardSpawnDirection_Prototype
  {
    public int Value;

    public static implicit operator HazardSpawnDirection(HazardSpawnDirection_Prototype value) => (HazardSpawnDirection)value.Value;

    public static implicit operator HazardSpawnDirection_Prototype(HazardSpawnDirection value) => new HazardSpawnDirection_Prototype { Value = (int)value };
  }
}
