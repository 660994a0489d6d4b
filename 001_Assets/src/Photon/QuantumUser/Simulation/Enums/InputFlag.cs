namespace Quantum
{
  [System.Flags]
  public enum InputFlag
  {
    None = 0,
    AbilityOne = 1 << 0,
    Special = 1 << 1,
  }
}
