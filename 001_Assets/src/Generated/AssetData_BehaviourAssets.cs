/*
 * Defines editor assets that each wrap one Quantum state behaviour settings object in a Unity
 * ScriptableObject, plus an extension that finds the asset for a given settings object. Each asset
 * exposes its Settings through AssetObject, so the Quantum asset database reads the settings while
 * Unity stores the wrapper. Reset makes sure Settings exists before the base reset runs.
 * GetUnityAsset goes the other way: from the settings object back to its wrapper through UnityDB.
 */
using Quantum;
using UnityEngine;

/// <summary>
/// The menu path puts this asset under StateBehaviourWithEndFrame in the Create menu. The negative
/// order places it among the other generated Quantum entries.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/DetectEntityThrow_Behaviour", order = -429)]
public class DetectEntityThrow_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.DetectEntityThrow_Behaviour Settings;
  /// <summary>
  /// AssetObject returns the same instance held in Settings, so edits made in the inspector are
  /// what the simulation reads. A null Settings makes AssetObject null.
  /// </summary>
  public override AssetObject AssetObject => Settings;

  /// <summary>
  /// Unity calls Reset when the asset is created or reset from the inspector. Settings that already
  /// exist are kept; only a null field gets a fresh default object.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    // Settings is filled first, so AssetObject is already non-null while the base reset runs.
    base.Reset();
  }
}

public static class DetectEntityThrow_BehaviourAssetExts {
  /// <summary>
  /// A null argument returns null without a lookup. Otherwise UnityDB looks up the wrapper asset
  /// for this settings object and returns it as this asset type.
  /// </summary>
  public static DetectEntityThrow_BehaviourAsset GetUnityAsset(this Quantum.DetectEntityThrow_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DetectEntityThrow_BehaviourAsset>(data);
  }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/DetectIdleAir_Behaviour", order = -429)]
public class DetectIdleAir_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.DetectIdleAir_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DetectIdleAir_BehaviourAssetExts {
  public static DetectIdleAir_BehaviourAsset GetUnityAsset(this Quantum.DetectIdleAir_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DetectIdleAir_BehaviourAsset>(data);
  }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/DetectLand_Behaviour", order = -429)]
public class DetectLand_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.DetectLand_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DetectLand_BehaviourAssetExts {
  public static DetectLand_BehaviourAsset GetUnityAsset(this Quantum.DetectLand_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DetectLand_BehaviourAsset>(data);
  }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/DetectWallSlide_Behaviour", order = -429)]
public class DetectWallSlide_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.DetectWallSlide_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DetectWallSlide_BehaviourAssetExts {
  public static DetectWallSlide_BehaviourAsset GetUnityAsset(this Quantum.DetectWallSlide_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DetectWallSlide_BehaviourAsset>(data);
  }
}

/// <summary>
/// Unlike the four Detect assets above, this one derives from StateBehaviourAsset rather than
/// StateBehaviourWithEndFrameAsset, and its menu path matches that.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/DisableAIVolume_Behaviour", order = -429)]
public class DisableAIVolume_BehaviourAsset : StateBehaviourAsset {
  public Quantum.DisableAIVolume_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DisableAIVolume_BehaviourAssetExts {
  public static DisableAIVolume_BehaviourAsset GetUnityAsset(this Quantum.DisableAIVolume_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DisableAIVolume_BehaviourAsset>(data);
  }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/DisableEntity_Behaviour", order = -429)]
public class DisableEntity_BehaviourAsset : StateBehaviourAsset {
  public Quantum.DisableEntity_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DisableEntity_BehaviourAssetExts {
  public static DisableEntity_BehaviourAsset GetUnityAsset(this Quantum.DisableEntity_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DisableEntity_BehaviourAsset>(data);
  }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/DropEntity_Behaviour", order = -429)]
public class DropEntity_BehaviourAsset : StateBehaviourAsset {
  public Quantum.DropEntity_Behaviour Settings;
  public override AssetObject AssetObject => Settings;

  public override void Reset() {
    if (Settings == null) {
      Settings = new();
    }
    base.Reset();
  }
}

public static class DropEntity_BehaviourAssetExts {
  public static DropEntity_BehaviourAsset GetUnityAsset(this Quantum.DropEntity_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DropEntity_BehaviourAsset>(data);
  }
}
