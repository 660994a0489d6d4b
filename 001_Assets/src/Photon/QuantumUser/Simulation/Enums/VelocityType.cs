namespace Quantum
{
  public enum VelocityType
  {
  }
}
