namespace Quantum
{
  public class CommandSetupCampaignRaceLevelInfo : DispatchableCommand
  {
    public bool HasDialogue;
  }
}
