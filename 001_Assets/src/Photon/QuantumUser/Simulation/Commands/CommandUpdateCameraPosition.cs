namespace Quantum
{
  public class CommandUpdateCameraPosition : DispatchableCommand
  {
    public EntityRef EntityRef;
  }
}
