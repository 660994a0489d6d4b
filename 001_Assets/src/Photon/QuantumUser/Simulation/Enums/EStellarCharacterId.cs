namespace Quantum
{
  public enum EStellarCharacterId
  {
  }
}
