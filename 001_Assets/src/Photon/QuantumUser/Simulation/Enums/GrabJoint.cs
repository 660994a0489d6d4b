namespace Quantum
{
  public enum GrabJoint
  {
    IGrabSlot,
    ItemSlot,
  }
}
