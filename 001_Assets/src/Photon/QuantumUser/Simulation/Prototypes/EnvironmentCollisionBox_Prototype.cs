using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EnvironmentCollisionBox))]
  public unsafe class EnvironmentCollisionBox_Prototype : IStructPrototype<EnvironmentCollisionBox>
  {
    public FPVector2 Top;
    public FPVector2 Bottom;
    public FPVector2 Left;
    public FPVector2 Right;

    public void Materialize(FrameBase frame, ref EnvironmentCollisionBox result, in PrototypeMaterializationContext context)
    {
      result.Top = Top;
      result.Bottom = Bottom;
      result.Left = Left;
      result.Right = Right;
    }
  }
}
