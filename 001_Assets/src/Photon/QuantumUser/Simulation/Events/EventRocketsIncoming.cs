using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventRocketsIncoming : EventBase
  {
    public FP Time;
  }
}
