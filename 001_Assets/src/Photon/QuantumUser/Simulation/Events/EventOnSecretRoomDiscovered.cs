namespace Quantum
{
  public unsafe partial class EventOnSecretRoomDiscovered : EventBase
  {
    public EntityRef TriggerEntity;
  }
}
