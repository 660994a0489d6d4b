namespace Quantum
{
  public enum VelocityOperation
  {
  }
}
