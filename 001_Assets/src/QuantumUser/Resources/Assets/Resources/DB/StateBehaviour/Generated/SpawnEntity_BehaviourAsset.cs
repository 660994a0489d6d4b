/*
 * Unity asset wrapping a SpawnEntity_Behaviour object as a StateBehaviourAsset, plus a reverse
 * lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpawnEntity_Behaviour", order = -414)]
public class SpawnEntity_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpawnEntity_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced, before base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpawnEntity_Behaviour();
    }

    base.Reset();
  }
}

public static class SpawnEntity_BehaviourAssetExts {
  public static SpawnEntity_BehaviourAsset GetUnityAsset(this Quantum.SpawnEntity_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpawnEntity_BehaviourAsset>(data);
  }
}
