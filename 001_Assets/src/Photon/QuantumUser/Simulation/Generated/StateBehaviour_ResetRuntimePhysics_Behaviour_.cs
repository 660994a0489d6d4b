/*
 * Lets ResetRuntimePhysics_Behaviour be created as a Unity asset from the Quantum menu, keeps it
 * in Settings for AssetObject, and offers a null-safe extension returning the asset UnityDB finds
 * for it.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/ResetRuntimePhysics_Behaviour", order = -415)]
public class ResetRuntimePhysics_BehaviourAsset : StateBehaviourAsset {
  public  ResetRuntimePhysics_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Fills Settings when it is missing, then runs the base reset.
    if (Settings == null) Settings = new Quantum.ResetRuntimePhysics_Behaviour();
    base.Reset();
  }
}

public static class ResetRuntimePhysics_BehaviourAssetExts {
  public static ResetRuntimePhysics_BehaviourAsset GetUnityAsset(this Quantum.ResetRuntimePhysics_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<ResetRuntimePhysics_BehaviourAsset>(data);
  }
}
