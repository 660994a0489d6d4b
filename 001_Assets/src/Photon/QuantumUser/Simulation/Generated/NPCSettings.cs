/*
 * Wraps a Quantum NPCSettingsData in a Unity asset that can be created from the Quantum menu, and
 * maps such data back to its asset through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/NPCSettingsData", order = -562)]
public class NPCSettingsDataAsset : AssetBase {
  public  NPCSettingsData Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Reset only fills Settings when it is null, so values already set survive, and the base reset
    // runs afterwards.
    if (Settings == null) Settings = new Quantum.NPCSettingsData();
    base.Reset();
  }
}

public static class NPCSettingsDataAssetExts {
  public static NPCSettingsDataAsset GetUnityAsset(this Quantum.NPCSettingsData data) {
    if (data == null) return null;
    return UnityDB.FindAsset<NPCSettingsDataAsset>(data);
  }
}
