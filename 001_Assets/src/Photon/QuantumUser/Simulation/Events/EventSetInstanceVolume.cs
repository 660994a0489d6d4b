using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventSetInstanceVolume : EventBase
  {
    public EntityRef GameEntity;
    public FP VolumeMultiplier;
  }
}
