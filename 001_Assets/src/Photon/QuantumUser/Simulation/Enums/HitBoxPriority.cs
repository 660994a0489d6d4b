namespace Quantum
{
  public enum HitBoxPriority
  {
    WEAK,
    MEDIUM,
    STRONG,
  }
}
