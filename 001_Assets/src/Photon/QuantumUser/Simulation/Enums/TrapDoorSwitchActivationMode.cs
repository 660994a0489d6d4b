namespace Quantum
{
  public enum TrapDoorSwitchActivationMode
  {
  }
}
