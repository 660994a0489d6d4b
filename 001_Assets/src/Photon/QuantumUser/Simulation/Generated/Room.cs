/*
 * Stores a RoomConfig in a Unity asset under the Quantum create menu, and GetUnityAsset turns a
 * RoomConfig back into that asset, or null when given null.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/RoomConfig", order = -458)]
public class RoomConfigAsset : AssetBase {
  public  RoomConfig Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // A reset on an existing asset keeps its RoomConfig rather than replacing it.
    if (Settings == null) Settings = new Quantum.RoomConfig();
    base.Reset();
  }
}

public static class RoomConfigAssetExts {
  public static RoomConfigAsset GetUnityAsset(this Quantum.RoomConfig data) {
    if (data == null) return null;
    return UnityDB.FindAsset<RoomConfigAsset>(data);
  }
}
