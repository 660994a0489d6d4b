namespace Quantum
{
  public class CommandCampaignChapterFinished : DispatchableCommand
  {
  }
}
