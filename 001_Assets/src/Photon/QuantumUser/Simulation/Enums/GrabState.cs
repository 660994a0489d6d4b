namespace Quantum
{
  public enum GrabState
  {
    None,
    Held,
  }
}
