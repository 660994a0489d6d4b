/*
 * Holds a PhysicsData object as a Unity asset whose AssetObject hands that same object to Quantum,
 * while GetUnityAsset finds the asset holding given data.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/PhysicsData", order = -510)]
public class PhysicsDataAsset : AssetBase {
  public  PhysicsData Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.PhysicsData();
    base.Reset();
  }
}

public static class PhysicsDataAssetExts {
  public static PhysicsDataAsset GetUnityAsset(this Quantum.PhysicsData data) {
    // Null data yields null without querying UnityDB.
    if (data == null) return null;
    return UnityDB.FindAsset<PhysicsDataAsset>(data);
  }
}
