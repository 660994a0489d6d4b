namespace Quantum
{
  public enum HitType
  {
  }
}
