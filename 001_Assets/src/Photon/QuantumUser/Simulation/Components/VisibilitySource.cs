using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct VisibilitySource : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public SimpleAABB Bounds;
  }
}
