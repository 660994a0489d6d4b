using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class CampaignLapsRaceGameMode : CampaignRaceGameMode
  {
    public int LapsToFinish;
  }
}
