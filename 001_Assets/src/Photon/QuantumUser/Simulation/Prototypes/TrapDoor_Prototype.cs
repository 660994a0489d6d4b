using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TrapDoor))]
  public unsafe class TrapDoor_Prototype : ComponentPrototype<TrapDoor>
  {
    public MapEntityId Entity;
    public QString64 SwitchIDToReact;
    [HideInInspector]
    public int SwitchIDToReactHash;
    [HideInInspector]
    public QBoolean IsOn;
    public FP OffRotation;
    public FP OnRotation;
    public FP RotationSpeed;

    public override void Materialize(FrameBase frame, ref TrapDoor result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.SwitchIDToReact = SwitchIDToReact;
      result.SwitchIDToReactHash = SwitchIDToReactHash;
      result.IsOn = IsOn;
      result.OffRotation = OffRotation;
      result.OnRotation = OnRotation;
      result.RotationSpeed = RotationSpeed;
    }
  }
}
