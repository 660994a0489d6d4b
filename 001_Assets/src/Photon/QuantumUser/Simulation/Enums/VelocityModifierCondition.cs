namespace Quantum
{
  public enum VelocityModifierCondition
  {
  }
}
