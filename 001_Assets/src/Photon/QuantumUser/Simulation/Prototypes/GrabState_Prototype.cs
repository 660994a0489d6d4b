using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GrabState))]
  public struct GrabState_Prototype
  {
    public int Value;

    public static implicit operator GrabState(GrabState_Prototype value) => (GrabState)value.Value;

    public static implicit operator GrabState_Prototype(GrabState value) => new GrabState_Prototype { Value = (int)value };
  }
}
