namespace Quantum
{
  public unsafe partial class EventPlayCampaignDialogue : EventBase
  {
  }
}
