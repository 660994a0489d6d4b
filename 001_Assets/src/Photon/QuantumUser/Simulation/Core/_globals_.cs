namespace Quantum
{
  /// <summary>The frame's global state.</summary>
  public struct _globals_
  {
    public QBoolean LoadingFinished;
  }
}
