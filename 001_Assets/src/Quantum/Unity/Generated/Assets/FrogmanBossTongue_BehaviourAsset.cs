/*
 * Stores a FrogmanBossTongue_Behaviour in a state-behaviour Unity asset made from the editor menu.
 * Reset keeps an existing behaviour, and the extension method looks the asset up through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/FrogmanBossTongue_Behaviour", order = -427)]
public class FrogmanBossTongue_BehaviourAsset : StateBehaviourAsset
{
  public FrogmanBossTongue_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new FrogmanBossTongue_Behaviour();
    base.Reset();
  }
}

public static class FrogmanBossTongue_BehaviourAssetExts
{
  public static FrogmanBossTongue_BehaviourAsset GetUnityAsset(this FrogmanBossTongue_Behaviour data) { return data != null ? UnityDB.FindAsset<FrogmanBossTongue_BehaviourAsset>(data) : null; }
}
