namespace Quantum
{
  public class CommandSetupEscapeRoomCourse : DispatchableCommand
  {
    public string SectionID;
    public bool HasDialogue;
    public int Difficulty;
  }
}
