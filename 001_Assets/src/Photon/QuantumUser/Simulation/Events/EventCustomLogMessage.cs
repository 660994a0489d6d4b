namespace Quantum
{
  public unsafe partial class EventCustomLogMessage : EventBase
  {
    public QString512 Message;
  }
}
