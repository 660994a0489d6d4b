namespace Quantum
{
  public unsafe partial class EventCampaignMatchLoadedAndReady : EventBase
  {
  }
}
