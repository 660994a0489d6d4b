using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GameTimeManager))]
  public unsafe class GameTimeManager_Prototype : ComponentPrototype<GameTimeManager>
  {
    public FP GameSpeed;
    public QBoolean Paused;

    public override void Materialize(FrameBase frame, ref GameTimeManager result, in PrototypeMaterializationContext context)
    {
      result.GameSpeed = GameSpeed;
      result.Paused = Paused;
    }
  }
}
