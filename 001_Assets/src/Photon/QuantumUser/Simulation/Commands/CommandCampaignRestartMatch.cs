namespace Quantum
{
  public class CommandCampaignRestartMatch : DispatchableCommand
  {
  }
}
