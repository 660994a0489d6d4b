using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventCharacterBoostUpdated : EventBase
  {
    public EntityRef Entity;
    public FP Boost;
  }
}
