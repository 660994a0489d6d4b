using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class GrabData : AssetObject
  {
    public GrabJoint InPlaceGrabJoint;
    public GrabJoint CarryGrabJoint;
    public GrabOffset[] GrabOffsets;

    /// <summary>Where the grabber holds what it grabs (by the grabber's entity ID); false when it has no offset of its own.</summary>
    public bool GetGrabOffset(int grabberID, out FPVector3 position, out FPVector3 rotation, out FPVector3 mirroredRotation, out bool mirrored)
    {
      foreach (GrabOffset offset in GrabOffsets ?? Array.Empty<GrabOffset>())
      {
        if (offset.GrabberID == grabberID)
        {
          position = offset.Position;
          rotation = offset.Rotation;
          mirroredRotation = offset.MirroredRotation;
          mirrored = offset.Mirrored;
          return true;
        }
      }
      position = FPVector3.Zero;
      rotation = FPVector3.Zero;
      mirroredRotation = FPVector3.Zero;
      mirrored = false;
      return false;
    }
  }
}
