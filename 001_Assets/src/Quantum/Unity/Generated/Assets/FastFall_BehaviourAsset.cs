/*
 * Puts a FastFall_Behaviour into a state-behaviour Unity asset made from the editor menu, with an
 * extension that finds the asset for a behaviour through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/FastFall_Behaviour", order = -427)]
public class FastFall_BehaviourAsset : StateBehaviourAsset
{
  public FastFall_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new FastFall_Behaviour();
    base.Reset();
  }
}

public static class FastFall_BehaviourAssetExts
{
  public static FastFall_BehaviourAsset GetUnityAsset(this FastFall_Behaviour data) { return data != null ? UnityDB.FindAsset<FastFall_BehaviourAsset>(data) : null; }
}
