namespace Quantum
{
  public enum RunningDirection
  {
  }
}
