/*
 * Stores a ForceCameraTargetPosition_Behaviour in a state-behaviour Unity asset. The asset exposes
 * it as its asset object, Reset creates it if missing, and the extension method finds the asset
 * for a given behaviour.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ForceCameraTargetPosition_Behaviour", order = -427)]
public class ForceCameraTargetPosition_BehaviourAsset : StateBehaviourAsset
{
  public ForceCameraTargetPosition_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new ForceCameraTargetPosition_Behaviour();
    base.Reset();
  }
}

public static class ForceCameraTargetPosition_BehaviourAssetExts
{
  public static ForceCameraTargetPosition_BehaviourAsset GetUnityAsset(this ForceCameraTargetPosition_Behaviour data) { return data != null ? UnityDB.FindAsset<ForceCameraTargetPosition_BehaviourAsset>(data) : null; }
}
