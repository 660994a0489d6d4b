/*
 * Unity asset wrapping a Run_Behaviour object as a StateBehaviourAsset, plus a reverse lookup from
 * the object to its asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Run_Behaviour", order = -415)]
public class Run_BehaviourAsset : StateBehaviourAsset {
  public Quantum.Run_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and creates a default only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Run_Behaviour();
    }

    base.Reset();
  }
}

public static class Run_BehaviourAssetExts {
  public static Run_BehaviourAsset GetUnityAsset(this Quantum.Run_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<Run_BehaviourAsset>(data);
  }
}
