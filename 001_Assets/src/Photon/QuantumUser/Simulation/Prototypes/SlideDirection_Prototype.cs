using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SlideDirection))]
  public struct SlideDirection_Prototype
  {
    public int Value;

    public static implicit operator SlideDirection(SlideDirection_Prototype value) => (SlideDirection)value.Value;

    public static implicit operator SlideDirection_Prototype(SlideDirection value) => new SlideDirection_Prototype { Value = (int)value };
  }
}
