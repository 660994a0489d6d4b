/*
 * Unity asset wrapping a SetupIntangibility_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its menu entry is nested under that type.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SetupIntangibility_Behaviour", order = -414)]
public class SetupIntangibility_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SetupIntangibility_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and builds a default only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupIntangibility_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupIntangibility_BehaviourAssetExts {
  public static SetupIntangibility_BehaviourAsset GetUnityAsset(this Quantum.SetupIntangibility_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupIntangibility_BehaviourAsset>(data);
  }
}
