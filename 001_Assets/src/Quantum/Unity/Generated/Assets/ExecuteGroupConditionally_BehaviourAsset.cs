/*
 * Wraps an ExecuteGroupConditionally_Behaviour in a state-behaviour Unity asset listed in the
 * editor create menu. The extension method maps the behaviour back to its asset.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ExecuteGroupConditionally_Behaviour", order = -428)]
public class ExecuteGroupConditionally_BehaviourAsset : StateBehaviourAsset
{
  public ExecuteGroupConditionally_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    // A missing settings object is created before the base reset runs, and an existing one is not
    // replaced here.
    if (Settings == null) Settings = new ExecuteGroupConditionally_Behaviour();
    base.Reset();
  }
}

public static class ExecuteGroupConditionally_BehaviourAssetExts
{
  public static ExecuteGroupConditionally_BehaviourAsset GetUnityAsset(this ExecuteGroupConditionally_Behaviour data) { return data != null ? UnityDB.FindAsset<ExecuteGroupConditionally_BehaviourAsset>(data) : null; }
}
