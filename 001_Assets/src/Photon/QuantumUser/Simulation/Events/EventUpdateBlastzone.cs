namespace Quantum
{
  public unsafe partial class EventUpdateBlastzone : EventBase
  {
    public SimpleAABB BlastzoneRect;
  }
}
