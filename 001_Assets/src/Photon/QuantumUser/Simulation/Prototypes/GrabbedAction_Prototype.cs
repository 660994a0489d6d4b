using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GrabbedAction))]
  public struct GrabbedAction_Prototype
  {
    public int Value;

    public static implicit operator GrabbedAction(GrabbedAction_Prototype value) => (GrabbedAction)value.Value;

    public static implicit operator GrabbedAction_Prototype(GrabbedAction value) => new GrabbedAction_Prototype { Value = (int)value };
  }
}
