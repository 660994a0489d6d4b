using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TournamentGameModeManager))]
  public unsafe class TournamentGameModeManager_Prototype : ComponentPrototype<TournamentGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref TournamentGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
