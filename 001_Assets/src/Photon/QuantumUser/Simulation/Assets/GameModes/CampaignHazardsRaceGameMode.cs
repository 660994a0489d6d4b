using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CampaignHazardsRaceGameMode : CampaignRaceGameMode
  {
  }
}
