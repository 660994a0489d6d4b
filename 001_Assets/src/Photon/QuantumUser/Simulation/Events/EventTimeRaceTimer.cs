using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventTimeRaceTimer : EventBase
  {
    public FP Time;
  }
}
