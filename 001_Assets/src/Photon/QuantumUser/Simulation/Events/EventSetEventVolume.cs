using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventSetEventVolume : EventBase
  {
    public QString64 EventID;
    public EntityRef EntityRef;
    public FP VolumeMultiplier;
  }
}
