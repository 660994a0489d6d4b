/*
 * Stores a Flinch_Behaviour inside a state-behaviour Unity asset. Reset fills in a new behaviour
 * only when none is set, and the extension method finds the asset again.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Flinch_Behaviour", order = -427)]
public class Flinch_BehaviourAsset : StateBehaviourAsset
{
  public Flinch_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new Flinch_Behaviour();
    base.Reset();
  }
}

public static class Flinch_BehaviourAssetExts
{
  public static Flinch_BehaviourAsset GetUnityAsset(this Flinch_Behaviour data) { return data != null ? UnityDB.FindAsset<Flinch_BehaviourAsset>(data) : null; }
}
