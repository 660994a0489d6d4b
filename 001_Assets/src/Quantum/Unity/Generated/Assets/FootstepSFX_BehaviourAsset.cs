/*
 * Stores a FootstepSFX_Behaviour in a state-behaviour Unity asset made from the editor menu,
 * exposes it as the asset object, and maps it back to the asset through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/FootstepSFX_Behaviour", order = -427)]
public class FootstepSFX_BehaviourAsset : StateBehaviourAsset
{
  public FootstepSFX_Behaviour Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new FootstepSFX_Behaviour();
    base.Reset();
  }
}

public static class FootstepSFX_BehaviourAssetExts
{
  public static FootstepSFX_BehaviourAsset GetUnityAsset(this FootstepSFX_Behaviour data) { return data != null ? UnityDB.FindAsset<FootstepSFX_BehaviourAsset>(data) : null; }
}
