namespace Quantum
{
  public enum EStellarNPCDifficulty
  {
  }
}
