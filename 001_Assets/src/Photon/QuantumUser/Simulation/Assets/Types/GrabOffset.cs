using System;
using Photon.Deterministic;

namespace Quantum
{
  /// <summary>Where a grabber (by its entity ID) holds what it grabs.</summary>
  [Serializable]
  public class GrabOffset
  {
    public int GrabberID;
    public FPVector3 Position;
    public FPVector3 Rotation;
    public FPVector3 MirroredRotation;
    public bool Mirrored;
  }
}
