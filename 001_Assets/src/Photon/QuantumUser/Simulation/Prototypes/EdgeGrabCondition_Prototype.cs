using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EdgeGrabCondition))]
  public struct EdgeGrabCondition_Prototype
  {
    public int Value;

    public static implicit operator EdgeGrabCondition(EdgeGrabCondition_Prototype value) => (EdgeGrabCondition)value.Value;

    public static implicit operator EdgeGrabCondition_Prototype(EdgeGrabCondition value) => new EdgeGrabCondition_Prototype { Value = (int)value };
  }
}
