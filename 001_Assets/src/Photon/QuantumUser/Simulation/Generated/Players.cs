/*
 * Lets PlayerSettings be authored as a Unity asset whose AssetObject is the Settings field, and
 * lets code holding PlayerSettings reach that asset again through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/PlayerSettings", order = -510)]
public class PlayerSettingsAsset : AssetBase {
  public  PlayerSettings Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.PlayerSettings();
    base.Reset();
  }
}

public static class PlayerSettingsAssetExts {
  public static PlayerSettingsAsset GetUnityAsset(this Quantum.PlayerSettings data) {
    if (data == null) return null;
    // The asset is looked up by the data object itself, and whatever FindAsset returns is passed
    // on.
    return UnityDB.FindAsset<PlayerSettingsAsset>(data);
  }
}
