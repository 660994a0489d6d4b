namespace Quantum.Prototypes
{
  /// <summary>The prototype of a struct that a component holds (a nested field or an item of one of its lists).</summary>
  public interface IStructPrototype<T> where T : unmanaged
  {
    void Materialize(FrameBase frame, ref T result, in PrototypeMaterializationContext context);
  }
}
