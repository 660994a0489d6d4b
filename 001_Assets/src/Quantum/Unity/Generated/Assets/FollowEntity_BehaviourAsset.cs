/*
 * Stores a FollowEntity_Behaviour inside a Unity asset based on the end-frame state-behaviour
 * asset. Reset creates the behaviour only when the field is empty, then runs the base reset.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/FollowEntity_Behaviour", order = -427)]
public class FollowEntity_BehaviourAsset : StateBehaviourWithEndFrameAsset
{
  public FollowEntity_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new FollowEntity_Behaviour();
    base.Reset();
  }
}

public static class FollowEntity_BehaviourAssetExts
{
  public static FollowEntity_BehaviourAsset GetUnityAsset(this FollowEntity_Behaviour data) { return data != null ? UnityDB.FindAsset<FollowEntity_BehaviourAsset>(data) : null; }
}
