namespace Quantum
{
  public unsafe partial class EventPlayVFX : EventBase
  {
    public EntityRef Entity;
    public int VFXID;
    public VFXPlayAttributes PlayAttributes;
  }
}
