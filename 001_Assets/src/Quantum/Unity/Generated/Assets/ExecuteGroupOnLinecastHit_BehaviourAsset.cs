/*
 * Wraps an ExecuteGroupOnLinecastHit_Behaviour as a Unity asset derived from the end-frame
 * state-behaviour asset base, and lets the behaviour find its asset again.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/ExecuteGroupOnLinecastHit_Behaviour", order = -428)]
public class ExecuteGroupOnLinecastHit_BehaviourAsset : StateBehaviourWithEndFrameAsset
{
  public ExecuteGroupOnLinecastHit_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new ExecuteGroupOnLinecastHit_Behaviour();
    base.Reset();
  }
}

public static class ExecuteGroupOnLinecastHit_BehaviourAssetExts
{
  /// <summary>
  /// Returns null for a null behaviour instead of searching UnityDB.
  /// </summary>
  public static ExecuteGroupOnLinecastHit_BehaviourAsset GetUnityAsset(this ExecuteGroupOnLinecastHit_Behaviour data) { return data != null ? UnityDB.FindAsset<ExecuteGroupOnLinecastHit_BehaviourAsset>(data) : null; }
}
