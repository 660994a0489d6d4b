namespace Quantum
{
  public enum GrabDirection
  {
  }
}
