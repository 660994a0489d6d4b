/*
 * Stores a Freeze_Behaviour in a state-behaviour Unity asset, exposed as the asset object, with an
 * extension method that finds the holding asset or returns null.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Freeze_Behaviour", order = -427)]
public class Freeze_BehaviourAsset : StateBehaviourAsset
{
  public Freeze_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new Freeze_Behaviour();
    base.Reset();
  }
}

public static class Freeze_BehaviourAssetExts
{
  public static Freeze_BehaviourAsset GetUnityAsset(this Freeze_Behaviour data) { return data != null ? UnityDB.FindAsset<Freeze_BehaviourAsset>(data) : null; }
}
