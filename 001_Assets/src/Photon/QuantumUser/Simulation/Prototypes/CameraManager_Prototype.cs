using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CameraManager))]
  public unsafe class CameraManager_Prototype : ComponentPrototype<CameraManager>
  {
    public AssetRefCameraManagerData CameraManagerData;
    public SimpleAABB_Prototype CameraRect;

    public override void Materialize(FrameBase frame, ref CameraManager result, in PrototypeMaterializationContext context)
    {
      result.CameraManagerData = CameraManagerData;
      CameraRect?.Materialize(frame, ref result.CameraRect, in context);
    }
  }
}
