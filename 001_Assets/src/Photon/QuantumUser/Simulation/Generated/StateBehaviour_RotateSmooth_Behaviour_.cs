/*
 * Holds RotateSmooth_Behaviour in a StateBehaviourWithEndFrameAsset under the end-frame submenu,
 * exposes it through AssetObject, and maps it back to its asset through the extension method.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/RotateSmooth_Behaviour", order = -415)]
public class RotateSmooth_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public  RotateSmooth_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Settings is created if null before the end-frame base reset runs.
    if (Settings == null) Settings = new Quantum.RotateSmooth_Behaviour();
    base.Reset();
  }
}

public static class RotateSmooth_BehaviourAssetExts {
  public static RotateSmooth_BehaviourAsset GetUnityAsset(this Quantum.RotateSmooth_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<RotateSmooth_BehaviourAsset>(data);
  }
}
