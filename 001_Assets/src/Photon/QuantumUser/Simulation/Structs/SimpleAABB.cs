using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SimpleAABB
  {
    public FPVector2 TopLeft;
    public FPVector2 BottomRight;

    public SimpleAABB(FPVector2 topLeft, FPVector2 bottomRight)
    {
      TopLeft = topLeft;
      BottomRight = bottomRight;
    }

    public static SimpleAABB Default => default;

    public FPVector2 BottomLeft => new FPVector2(TopLeft.X, BottomRight.Y);

    public FPVector2 TopRight => new FPVector2(BottomRight.X, TopLeft.Y);

    public FPVector2 Center => (TopLeft + BottomRight) * FP._0_50;

    public FP Width => BottomRight.X - TopLeft.X;

    public FP Height => TopLeft.Y - BottomRight.Y;
  }
}
