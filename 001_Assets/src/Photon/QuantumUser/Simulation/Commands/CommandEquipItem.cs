namespace Quantum
{
  public class CommandEquipItem : DispatchableCommand
  {
    public EntityRef EntityRef;
    public int ItemHash;
  }
}
