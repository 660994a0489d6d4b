namespace Quantum
{
  public unsafe partial class EventRestartCampaignMatch : EventBase
  {
  }
}
