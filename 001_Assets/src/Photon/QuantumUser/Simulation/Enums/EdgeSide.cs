namespace Quantum
{
  public enum EdgeSide
  {
  }
}
