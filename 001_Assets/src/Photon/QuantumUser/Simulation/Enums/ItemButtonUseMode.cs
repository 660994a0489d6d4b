namespace Quantum
{
  public enum ItemButtonUseMode
  {
  }
}
