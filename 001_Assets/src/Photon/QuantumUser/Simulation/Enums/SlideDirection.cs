namespace Quantum
{
  public enum SlideDirection
  {
  }
}
