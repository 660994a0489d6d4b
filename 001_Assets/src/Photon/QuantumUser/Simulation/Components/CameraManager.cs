using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CameraManager : IComponent
  {
    public AssetRefCameraManagerData CameraManagerData;
    public SimpleAABB CameraRect;

    public static bool TryFind(Frame frame, out CameraManager* cameraManager)
    {
      ComponentFilter<CameraManager> filter = frame.Filter<CameraManager>();
      return filter.NextUnsafe(out _, out cameraManager);
    }
  }
}
