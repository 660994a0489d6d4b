namespace Quantum
{
  public unsafe partial class EventShowDialogue : EventBase
  {
    public QString64 DialogueID;
  }
}
