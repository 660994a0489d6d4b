namespace Quantum
{
  public class CommandCampaignDialogueFinished : DispatchableCommand
  {
  }
}
