namespace Quantum
{
  public enum EdgeGrabCondition
  {
  }
}
