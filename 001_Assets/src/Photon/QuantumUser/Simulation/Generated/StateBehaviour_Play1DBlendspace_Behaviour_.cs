/*
 * Wraps Play1DBlendspace_Behaviour in a StateBehaviourWithEndFrameAsset placed under the
 * StateBehaviourWithEndFrame submenu; Reset creates the behaviour when it is missing, and
 * GetUnityAsset finds the asset for a behaviour through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/Play1DBlendspace_Behaviour", order = -417)]
public class Play1DBlendspace_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public  Play1DBlendspace_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.Play1DBlendspace_Behaviour();
    base.Reset();
  }
}

public static class Play1DBlendspace_BehaviourAssetExts {
  public static Play1DBlendspace_BehaviourAsset GetUnityAsset(this Quantum.Play1DBlendspace_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<Play1DBlendspace_BehaviourAsset>(data);
  }
}
