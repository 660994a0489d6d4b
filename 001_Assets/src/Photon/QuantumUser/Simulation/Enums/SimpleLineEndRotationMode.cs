namespace Quantum
{
  public enum SimpleLineEndRotationMode
  {
    ALWAYS_FACING_NEXT_NODE,
    ALWAYS_FACING_PREVIOUS_NODE,
  }
}
