using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventPlayCameraShake : EventBase
  {
    public int PresetID;
    public QBoolean OverrideForce;
    public FP Force;
    public QBoolean OverrideVelocity;
    public FPVector3 Velocity;
  }
}
