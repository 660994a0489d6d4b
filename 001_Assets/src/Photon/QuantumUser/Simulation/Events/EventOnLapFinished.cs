using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventOnLapFinished : EventBase
  {
    public EntityRef CharacterEntity;
    public FP LapTime;
  }
}
