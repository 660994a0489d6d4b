namespace Quantum
{
  public enum GrabbedAction
  {
  }
}
