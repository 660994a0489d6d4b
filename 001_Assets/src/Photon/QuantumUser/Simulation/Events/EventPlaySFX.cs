using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventPlaySFX : EventBase
  {
    public QString64 EventID;
    public FPVector2 Location;
    public FP Delay;
    public QBoolean UpdateSoundPosition;
    public EntityRef EntityRef;
  }
}
