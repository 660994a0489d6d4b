namespace Quantum
{
  public enum GameEntityType
  {
  }
}
