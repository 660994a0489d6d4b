using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TrapDoorSwitchActivationMode))]
  public struct TrapDoorSwitchActivationMode_Prototype
  {
    public int Value;

    public static implicit operator TrapDoorSwitchActivationMode(TrapDoorSwitchActivationMode_Prototype value) => (TrapDoorSwitchActivationMode)value.Value;

    public static implicit operator TrapDoorSwitchActivationMode_Prototype(TrapDoorSwitchActivationMode value) => new TrapDoorSwitchActivationMode_Prototype { Value = (int)value };
  }
}
