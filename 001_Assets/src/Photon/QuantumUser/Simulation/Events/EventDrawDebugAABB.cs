namespace Quantum
{
  public unsafe partial class EventDrawDebugAABB : EventBase
  {
    public SimpleAABB Rect;
    public ColorRGBA Color;
  }
}
