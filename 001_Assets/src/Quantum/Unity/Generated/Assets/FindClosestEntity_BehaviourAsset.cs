/*
 * Puts a FindClosestEntity_Behaviour into a state-behaviour Unity asset made from the editor menu.
 * The extension method resolves a behaviour back to that asset, or returns null for null.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/FindClosestEntity_Behaviour", order = -427)]
public class FindClosestEntity_BehaviourAsset : StateBehaviourAsset
{
  public FindClosestEntity_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new FindClosestEntity_Behaviour();
    base.Reset();
  }
}

public static class FindClosestEntity_BehaviourAssetExts
{
  public static FindClosestEntity_BehaviourAsset GetUnityAsset(this FindClosestEntity_Behaviour data) { return data != null ? UnityDB.FindAsset<FindClosestEntity_BehaviourAsset>(data) : null; }
}
