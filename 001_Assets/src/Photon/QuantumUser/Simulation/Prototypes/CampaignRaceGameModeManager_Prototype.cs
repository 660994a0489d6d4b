using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CampaignRaceGameModeManager))]
  public unsafe class CampaignRaceGameModeManager_Prototype : ComponentPrototype<CampaignRaceGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref CampaignRaceGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
