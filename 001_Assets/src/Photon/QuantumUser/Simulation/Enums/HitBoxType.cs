namespace Quantum
{
  public enum HitBoxType
  {
    ATTACK,
    GRAB,
    GRAB_HIT,
    REDIRECT,
    REFLECT,
  }
}
