namespace Quantum
{
  public class CommandToggleBlastzone : DispatchableCommand
  {
    public bool BlastzoneActive;
  }
}
