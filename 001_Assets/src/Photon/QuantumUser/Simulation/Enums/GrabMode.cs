namespace Quantum
{
  public enum GrabMode
  {
    InPlaceGrab,
    CarryGrab,
  }
}
