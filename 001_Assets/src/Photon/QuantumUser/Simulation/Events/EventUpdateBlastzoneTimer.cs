using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventUpdateBlastzoneTimer : EventBase
  {
    public FP Countdown;
  }
}
