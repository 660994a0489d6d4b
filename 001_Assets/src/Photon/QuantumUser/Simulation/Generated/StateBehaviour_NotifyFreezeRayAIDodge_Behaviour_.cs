/*
 * Makes NotifyFreezeRayAIDodge_Behaviour a state-behaviour asset under the Quantum StateBehaviour
 * menu, with AssetObject returning the Settings field and an extension mapping the behaviour back
 * to its asset.
 */
using Photon.Deterministic;
using Quantum;

/// <summary>
/// The attribute sets no order, so Unity's default menu order applies.
/// </summary>
[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/NotifyFreezeRayAIDodge_Behaviour")]
public class NotifyFreezeRayAIDodge_BehaviourAsset : StateBehaviourAsset {
  public  NotifyFreezeRayAIDodge_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  
}

public static class NotifyFreezeRayAIDodge_BehaviourAssetExts {
  public static NotifyFreezeRayAIDodge_BehaviourAsset GetUnityAsset(this Quantum.NotifyFreezeRayAIDodge_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<NotifyFreezeRayAIDodge_BehaviourAsset>(data);
  }
}
