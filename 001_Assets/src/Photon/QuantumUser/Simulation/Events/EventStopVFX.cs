namespace Quantum
{
  public unsafe partial class EventStopVFX : EventBase
  {
    public int EntityIndex;
    public int VFXID;
    public VFXStopAttributes StopAttributes;
  }
}
