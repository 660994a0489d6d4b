namespace Quantum
{
  public unsafe partial class EventOnCameraUpdateForced : EventBase
  {
    public SimpleAABB CameraRect;
  }
}
