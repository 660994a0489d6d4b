using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CameraTarget : IComponent
  {
    public QBoolean Visible;
    public SimpleAABB FocusRect;
  }
}
