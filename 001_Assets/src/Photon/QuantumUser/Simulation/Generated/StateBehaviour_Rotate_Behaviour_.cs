/*
 * Makes Rotate_Behaviour an end-frame state-behaviour asset created from the
 * StateBehaviourWithEndFrame submenu, with AssetObject returning Settings and GetUnityAsset
 * finding its asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/Rotate_Behaviour", order = -415)]
public class Rotate_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public  Rotate_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.Rotate_Behaviour();
    base.Reset();
  }
}

public static class Rotate_BehaviourAssetExts {
  public static Rotate_BehaviourAsset GetUnityAsset(this Quantum.Rotate_Behaviour data) {
    // Null data gives null with no lookup.
    if (data == null) return null;
    return UnityDB.FindAsset<Rotate_BehaviourAsset>(data);
  }
}
