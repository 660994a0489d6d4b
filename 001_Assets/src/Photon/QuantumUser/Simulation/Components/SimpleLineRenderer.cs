using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SimpleLineRenderer : IComponent
  {
    public EntityRef Entity;
    public QBoolean Visible;
    public FPVector2 PointA;
    public FPVector2 PointB;
    public SimpleLineEndRotationMode PointARotationMode;
    public SimpleLineEndRotationMode PointBRotationMode;
  }
}
