namespace Quantum
{
  public unsafe partial class EventCampaignChapterCompleted : EventBase
  {
  }
}
