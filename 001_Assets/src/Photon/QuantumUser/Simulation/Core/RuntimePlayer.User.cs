namespace Quantum
{
  /// <summary>The project's part of a player's data: the player's slot and settings.</summary>
  public partial class RuntimePlayer
  {
    public int PlayerIndex;
    public PlayerSettings PlayerSettings;
  }
}
