namespace Quantum
{
  public enum WallSnapDirection
  {
  }
}
