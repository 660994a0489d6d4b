using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventCharacterKnockout : EventBase
  {
    public EntityRef Entity;
    public FPVector2 KnockedCharacterPosition;
    public QBoolean ScreenExplosion;
  }
}
