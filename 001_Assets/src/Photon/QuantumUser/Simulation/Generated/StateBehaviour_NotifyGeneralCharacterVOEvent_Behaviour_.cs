/*
 * Wraps NotifyGeneralCharacterVOEvent_Behaviour as a StateBehaviourAsset that can be created from
 * the Quantum StateBehaviour menu; Reset makes sure a Settings object exists, and GetUnityAsset
 * resolves a behaviour instance to its asset through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/NotifyGeneralCharacterVOEvent_Behaviour", order = -419)]
public class NotifyGeneralCharacterVOEvent_BehaviourAsset : StateBehaviourAsset {
  public  NotifyGeneralCharacterVOEvent_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Only a null Settings is replaced, so authored values survive an editor reset.
    if (Settings == null) Settings = new Quantum.NotifyGeneralCharacterVOEvent_Behaviour();
    base.Reset();
  }
}

public static class NotifyGeneralCharacterVOEvent_BehaviourAssetExts {
  public static NotifyGeneralCharacterVOEvent_BehaviourAsset GetUnityAsset(this Quantum.NotifyGeneralCharacterVOEvent_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<NotifyGeneralCharacterVOEvent_BehaviourAsset>(data);
  }
}
