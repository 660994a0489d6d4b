using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TrapDoorSwitch))]
  public unsafe class TrapDoorSwitch_Prototype : ComponentPrototype<TrapDoorSwitch>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean IsOn;
    public QString64 SwitchID;
    [HideInInspector]
    public int SwitchIDHash;
    public TrapDoorSwitchActivationMode_Prototype ActivationMode;
    public FP FramesToDeactivate;
    [HideInInspector]
    public FP RuntimeFramesToDeactivate;

    public override void Materialize(FrameBase frame, ref TrapDoorSwitch result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.IsOn = IsOn;
      result.SwitchID = SwitchID;
      result.SwitchIDHash = SwitchIDHash;
      result.ActivationMode = ActivationMode;
      result.FramesToDeactivate = FramesToDeactivate;
      result.RuntimeFramesToDeactivate = RuntimeFramesToDeactivate;
    }
  }
}
