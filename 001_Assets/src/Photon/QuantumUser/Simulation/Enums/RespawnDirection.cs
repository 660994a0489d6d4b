namespace Quantum
{
  public enum RespawnDirection
  {
  }
}
