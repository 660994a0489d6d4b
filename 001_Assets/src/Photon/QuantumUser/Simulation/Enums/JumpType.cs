namespace Quantum
{
  public enum JumpType
  {
  }
}
