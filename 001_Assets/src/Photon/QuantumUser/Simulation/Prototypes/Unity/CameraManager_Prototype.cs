using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.CameraManager))]
  public unsafe class CameraManager_Prototype : PrototypeAdapter<Quantum.Prototypes.CameraManager_Prototype>
  {
    public AssetRefCameraManagerData CameraManagerData;
    public Quantum.Prototypes.SimpleAABB_Prototype CameraRect;

    public sealed override Quantum.Prototypes.CameraManager_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.CameraManager_Prototype result = new Quantum.Prototypes.CameraManager_Prototype();
      result.CameraManagerData = CameraManagerData;
      result.CameraRect = CameraRect;
      return result;
    }
  }
}
