/*
 * Exposes PickupItemUsageData as an asset that can be created from the Quantum menu, paired with a
 * reverse lookup from the data object to its asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/PickupItemUsageData", order = -510)]
public class PickupItemUsageDataAsset : AssetBase {
  public  PickupItemUsageData Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // The object is created before base.Reset, so Settings is already present when the base reset
    // runs.
    if (Settings == null) Settings = new Quantum.PickupItemUsageData();
    base.Reset();
  }
}

public static class PickupItemUsageDataAssetExts {
  public static PickupItemUsageDataAsset GetUnityAsset(this Quantum.PickupItemUsageData data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PickupItemUsageDataAsset>(data);
  }
}
