/*
 * Wraps the simulation configuration in an editable Unity asset. Reset builds default physics and
 * navigation settings with fixed default asset ids and imports 3D collision layers from Unity.
 * Loaded clamps the penetration correction value, and Instance finds the asset under the Resources
 * DB folder. An extension maps a config object back to its asset.
 */
using Photon.Deterministic;
using Quantum;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/Configurations/SimulationConfig", order = -999, fileName = "SimulationConfig")]
public class SimulationConfigAsset : AssetBase {

  public static SimulationConfigAsset Instance {
    get {
      // Every access loads all matching assets under Resources/DB. If none exist, indexing the
      // empty array throws IndexOutOfRangeException.
      return UnityEngine.Resources.LoadAll<SimulationConfigAsset>("DB")[0];
    }
  }

  public SimulationConfig Settings;
  public override AssetObject AssetObject => Settings;
  public override void                                         Loaded() {
    // Keeps the value within 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
    Settings.Physics.PenetrationCorrection = FPMath.Clamp01(Settings.Physics.PenetrationCorrection);
  }

  public override void Reset() {

    Settings = new SimulationConfig();

    base.Reset();

    // Physics and navigation are replaced after base.Reset, so they start from fresh defaults
    // whatever base.Reset left in them.
    Settings.Physics = new Quantum.PhysicsCommon.Config();
    Settings.Navigation = new Navigation.Config();

    // Default physics material id
    Settings.Physics.DefaultPhysicsMaterial.Id = new AssetGuid(1);
    // Default character's ids
    Settings.Physics.DefaultCharacterController2D.Id = new AssetGuid(3);
    Settings.Physics.DefaultCharacterController3D.Id = new AssetGuid(4);
    // Default nav mesh agent's ids
    Settings.Navigation.DefaultNavMeshAgent.Id = new AssetGuid(2);

    // collision layers from Unity settings.
    SimulationConfigAssetHelper.ImportLayersFromUnity(this, SimulationConfigAssetHelper.PhysicsType.Physics3D);
  }
}

public static class SimulationConfigAssetExts {
  public static SimulationConfigAsset GetUnityAsset(this SimulationConfig data) {
    return data == null ? null : UnityDB.FindAsset<SimulationConfigAsset>(data);
  }
}
