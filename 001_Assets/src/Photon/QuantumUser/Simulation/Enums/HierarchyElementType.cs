namespace Quantum
{
  public enum HierarchyElementType
  {
  }
}
