using Photon.Deterministic;

namespace Quantum
{
  /// <summary>The project's part of the game's settings: the match that the client starts.</summary>
  public partial class RuntimeConfig
  {
    public MatchRules MatchRules;
    public string StageID;
    public string DefaultSpawnPointID;
    public FP IntroAnimationDuration;
    public bool OnlineActive;
    public bool IsEditor;
  }
}
