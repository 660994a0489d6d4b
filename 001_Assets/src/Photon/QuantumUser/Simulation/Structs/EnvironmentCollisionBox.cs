using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EnvironmentCollisionBox
  {
    public FPVector2 Top;
    public FPVector2 Bottom;
    public FPVector2 Left;
    public FPVector2 Right;

    /// <summary>The middle of the box, relative to its entity.</summary>
    public FPVector2 Center() => new FPVector2((Left.X + Right.X) * FP._0_50, (Top.Y + Bottom.Y) * FP._0_50);

    public FPVector2 GlobalTop(Transform2D* transform) => transform->Position + Top;

    public FPVector2 GlobalBottom(Transform2D* transform) => transform->Position + Bottom;

    public FPVector2 GlobalLeft(Transform2D* transform) => transform->Position + Left;

    public FPVector2 GlobalRight(Transform2D* transform) => transform->Position + Right;
  }
}
