namespace Quantum
{
  public unsafe partial class EventPlayStageMusicPart2 : EventBase
  {
  }
}
