using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct TrapDoor : IComponent
  {
    public EntityRef Entity;
    public QString64 SwitchIDToReact;
    public int SwitchIDToReactHash;
    public QBoolean IsOn;
    public FP OffRotation;
    public FP OnRotation;
    public FP RotationSpeed;
  }
}
