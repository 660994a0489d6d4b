/*
 * Wraps an ExecuteGroup_Behaviour as a Unity asset built on the end-frame state-behaviour asset
 * base. The extension method returns the holding asset, or null when given null.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/ExecuteGroup_Behaviour", order = -428)]
public class ExecuteGroup_BehaviourAsset : StateBehaviourWithEndFrameAsset
{
  public ExecuteGroup_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new ExecuteGroup_Behaviour();
    base.Reset();
  }
}

public static class ExecuteGroup_BehaviourAssetExts
{
  public static ExecuteGroup_BehaviourAsset GetUnityAsset(this ExecuteGroup_Behaviour data) { return data != null ? UnityDB.FindAsset<ExecuteGroup_BehaviourAsset>(data) : null; }
}
