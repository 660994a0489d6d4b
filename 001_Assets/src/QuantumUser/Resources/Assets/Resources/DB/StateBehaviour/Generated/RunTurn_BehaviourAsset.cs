/*
 * Unity asset wrapping a RunTurn_Behaviour object as a StateBehaviourAsset, plus a reverse lookup
 * from the object to its asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/RunTurn_Behaviour", order = -415)]
public class RunTurn_BehaviourAsset : StateBehaviourAsset {
  public Quantum.RunTurn_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced with a default, so edited values survive a Reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.RunTurn_Behaviour();
    }

    base.Reset();
  }
}

public static class RunTurn_BehaviourAssetExts {
  public static RunTurn_BehaviourAsset GetUnityAsset(this Quantum.RunTurn_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<RunTurn_BehaviourAsset>(data);
  }
}
