// Stand-in for Quantum's FixedArray<T>: a fixed-size array inside a component, seen through a pointer.
namespace Quantum
{
  /// <summary>A fixed-size array inside a component (a fixed buffer), seen through a pointer.</summary>
  public unsafe struct FixedArray<T> where T : unmanaged
  {
    private readonly byte* array;
    private readonly int stride;

    public FixedArray(byte* array, int stride, int length)
    {
      this.array = array;
      this.stride = stride;
      Length = length;
    }

    public int Length { get; }

    public T this[int index]
    {
      get { return *GetPointer(index); }
      set { *GetPointer(index) = value; }
    }

    public T* GetPointer(int index)
    {
      if ((uint)index >= (uint)Length)
      {
        throw new System.IndexOutOfRangeException();
      }
      return (T*)(array + index * stride);
    }
  }
}
