using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct TrapDoorSwitch : IComponent
  {
    public EntityRef Entity;
    public QBoolean IsOn;
    public QString64 SwitchID;
    public int SwitchIDHash;
    public TrapDoorSwitchActivationMode ActivationMode;
    public FP FramesToDeactivate;
    public FP RuntimeFramesToDeactivate;
  }
}
