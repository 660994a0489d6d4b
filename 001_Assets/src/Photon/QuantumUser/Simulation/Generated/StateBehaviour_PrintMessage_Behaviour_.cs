/*
 * Exposes PrintMessage_Behaviour as a Unity asset at menu order -417, with AssetObject passing the
 * held behaviour to Quantum and GetUnityAsset finding the asset for a behaviour.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PrintMessage_Behaviour", order = -417)]
public class PrintMessage_BehaviourAsset : StateBehaviourAsset {
  public  PrintMessage_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Authored settings are kept, and only a missing object is replaced.
    if (Settings == null) Settings = new Quantum.PrintMessage_Behaviour();
    base.Reset();
  }
}

public static class PrintMessage_BehaviourAssetExts {
  public static PrintMessage_BehaviourAsset GetUnityAsset(this Quantum.PrintMessage_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PrintMessage_BehaviourAsset>(data);
  }
}
