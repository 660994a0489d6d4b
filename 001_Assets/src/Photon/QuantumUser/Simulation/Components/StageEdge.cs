using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StageEdge : IComponent
  {
    public QBoolean Active;
    public EdgeSide EdgeSide;
    public EntityRef GrabbedEntity;
  }
}
