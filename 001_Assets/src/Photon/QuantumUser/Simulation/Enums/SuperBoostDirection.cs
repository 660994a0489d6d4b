namespace Quantum
{
  public enum SuperBoostDirection
  {
  }
}
