using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventSyncTimeline : EventBase
  {
    public FP SyncValue;
  }
}
