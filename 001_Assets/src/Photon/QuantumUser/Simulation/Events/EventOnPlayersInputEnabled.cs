namespace Quantum
{
  public unsafe partial class EventOnPlayersInputEnabled : EventBase
  {
  }
}
