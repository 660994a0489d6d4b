using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CustomAnimatorPlayableClipInfo
  {
    public const int SIZE = 24;

    public int ClipIndex;
    public FP Time;
    public FP RuntimeWeight;

    /// <summary>No clip playing.</summary>
    public static CustomAnimatorPlayableClipInfo None => default;

    public static bool operator ==(CustomAnimatorPlayableClipInfo a, CustomAnimatorPlayableClipInfo b)
    {
      return a.ClipIndex == b.ClipIndex && a.Time == b.Time && a.RuntimeWeight == b.RuntimeWeight;
    }

    public static bool operator !=(CustomAnimatorPlayableClipInfo a, CustomAnimatorPlayableClipInfo b) => !(a == b);

    public override bool Equals(object obj) => obj is CustomAnimatorPlayableClipInfo other && this == other;

    public override int GetHashCode() => ClipIndex;
  }
}
