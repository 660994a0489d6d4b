namespace Quantum
{
  public enum HazardSpawnDirection
  {
    Left,
    Up,
    Right,
  }
}
