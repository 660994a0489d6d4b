using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EdgeSide))]
  public struct EdgeSide_Prototype
  {
    public int Value;

    public static implicit operator EdgeSide(EdgeSide_Prototype value) => (EdgeSide)value.Value;

    public static implicit operator EdgeSide_Prototype(EdgeSide value) => new EdgeSide_Prototype { Value = (int)value };
  }
}
