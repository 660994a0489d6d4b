/*
 * Pairs Quantum simulation data types with Unity asset classes, so each type can be created from
 * the Assets menu and edited in the inspector. Each wrapper keeps one instance of its type in a
 * public field and returns it through its AssetObject override. Its Reset override fills that
 * field only when it is empty, then calls the base. A matching static class goes the other way:
 * GetUnityAsset takes the Quantum object, returns null for a null argument, and otherwise asks
 * UnityDB.FindAsset for the wrapper of the stated type. Game mode wrappers use a uniquely named
 * field, which they report through AssetObjectPropertyPath.
 */
using UnityEngine;
using Quantum;

/// <summary>
/// Gives GameSpeedModifiersData a GetUnityAsset call that returns the typed Unity wrapper rather
/// than a plain asset reference.
/// </summary>
public static class GameSpeedModifiersDataAssetExts
{
    /// <summary>
    /// Called as data.GetUnityAsset(). A C# extension method still runs when the receiver is null,
    /// so the method has to handle a null data argument itself.
    /// </summary>
    public static GameSpeedModifiersDataAsset GetUnityAsset(this Quantum.GameSpeedModifiersData data)
    {
        // A null data returns null without reaching UnityDB.FindAsset, so callers can chain this
        // on an optional reference and test the result once.
        if (data != null)
        {
            // The generic argument fixes which wrapper type is looked up, so the caller gets a
            // GameSpeedModifiersDataAsset with no cast.
            return UnityDB.FindAsset<GameSpeedModifiersDataAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Adds a Quantum/GlobalCameraSettingsData entry to Unity's Assets &gt; Create menu. Lower order
/// values are listed first, so -744 sorts ahead of entries such as -692 or -666 further down.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/GlobalCameraSettingsData", order = -744)]
public class GlobalCameraSettingsDataAsset : AssetBase  {
  /// <summary>
  /// Public, so Unity can serialize it with the asset and show it in the inspector; this is the
  /// single object the asset stands for.
  /// </summary>
  public Quantum.GlobalCameraSettingsData Settings;
  /// <summary>
  /// Returns the Settings reference itself, not a copy, so whatever holds the AssetObject and the
  /// inspector are working on the same instance.
  /// </summary>
  public override AssetObject AssetObject { get { return Settings; } }
  /// <summary>
  /// Reset keeps configured data: only an empty field receives a new default object, and an
  /// existing Settings and its edited values are left alone.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.GlobalCameraSettingsData();
    }
    // The base Reset runs after Settings is assigned, so AssetObject already returns a non-null
    // object while it executes.
    base.Reset();
  }
}

public static class GlobalCameraSettingsDataAssetExts
{
    /// <summary>
    /// Same null-guarded reverse lookup, typed to GlobalCameraSettingsDataAsset.
    /// </summary>
    public static GlobalCameraSettingsDataAsset GetUnityAsset(this Quantum.GlobalCameraSettingsData data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<GlobalCameraSettingsDataAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// CreateAssetMenuAttribute is the same attribute as CreateAssetMenu, written with its full class
/// name. State behaviours are grouped under Quantum/StateBehaviour, with orders clustered around
/// -426 to -419 so they list together.
/// </summary>
[CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/GoldenHook_Behaviour", order = -426)]
public class GoldenHook_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// Behaviour wrappers derive from StateBehaviourAsset instead of AssetBase but keep the same
  /// Settings, AssetObject and Reset shape.
  /// </summary>
  public Quantum.GoldenHook_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      // A fresh GoldenHook_Behaviour carries whatever defaults its constructor and field
      // initializers give it.
      Settings = new Quantum.GoldenHook_Behaviour();
    }
    base.Reset();
  }
}

public static class GoldenHook_BehaviourAssetExts
{
    /// <summary>
    /// The parameter type selects this overload, so calling GetUnityAsset on a GoldenHook_Behaviour
    /// resolves here and not to a sibling extension.
    /// </summary>
    public static GoldenHook_BehaviourAsset GetUnityAsset(this Quantum.GoldenHook_Behaviour data)
    {
        // A null check stands in front of the lookup in every GetUnityAsset method here, so a null
        // receiver never reaches FindAsset.
        if (data != null)
        {
            return UnityDB.FindAsset<GoldenHook_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Shares order -744 with GlobalCameraSettingsData; for equal orders the menu has no number left to
/// decide their relative position.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/GrabData", order = -744)]
public class GrabDataAsset : AssetBase  {
  /// <summary>
  /// The GrabData instance edited through this asset; AssetObject below returns this field.
  /// </summary>
  public Quantum.GrabData Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      // Runs only when the field is empty, as on a newly created asset.
      Settings = new Quantum.GrabData();
    }
    base.Reset();
  }
}

public static class GrabDataAssetExts
{
    /// <summary>
    /// Maps a GrabData object back to its GrabDataAsset wrapper.
    /// </summary>
    public static GrabDataAsset GetUnityAsset(this Quantum.GrabData data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<GrabDataAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Another menu entry under the StateBehaviour group, again declared with the long attribute name.
/// </summary>
[CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/GrabLaunch_Behaviour", order = -426)]
public class GrabLaunch_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The GrabLaunch_Behaviour settings this asset carries.
  /// </summary>
  public Quantum.GrabLaunch_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      // Creates the object before base.Reset, keeping the same order as the other wrappers.
      Settings = new Quantum.GrabLaunch_Behaviour();
    }
    base.Reset();
  }
}

public static class GrabLaunch_BehaviourAssetExts
{
    /// <summary>
    /// Typed lookup for GrabLaunch_Behaviour, with the same null short-circuit as the others.
    /// </summary>
    public static GrabLaunch_BehaviourAsset GetUnityAsset(this Quantum.GrabLaunch_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<GrabLaunch_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/GrabPummel_Behaviour", order = -426)]
public class GrabPummel_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The GrabPummel_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.GrabPummel_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.GrabPummel_Behaviour();
    }
    base.Reset();
  }
}

public static class GrabPummel_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for GrabPummel_Behaviour; a null argument yields null.
    /// </summary>
    public static GrabPummel_BehaviourAsset GetUnityAsset(this Quantum.GrabPummel_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<GrabPummel_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Order -425 places this entry just below the -426 group in the StateBehaviour submenu.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/HandleHookLaunchAnimations_Behaviour", order = -425)]
public class HandleHookLaunchAnimations_BehaviourAsset : StateBehaviourAsset  {
  public Quantum.HandleHookLaunchAnimations_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.HandleHookLaunchAnimations_Behaviour();
    }
    base.Reset();
  }
}

public static class HandleHookLaunchAnimations_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for HandleHookLaunchAnimations_Behaviour.
    /// </summary>
    public static HandleHookLaunchAnimations_BehaviourAsset GetUnityAsset(this Quantum.HandleHookLaunchAnimations_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<HandleHookLaunchAnimations_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Game modes sit under a deeper menu path that follows their class chain, here
/// HazardsRaceGameModeAsset, RaceGameModeAsset and SpeedRunnersBaseGameModeAsset.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/HazardsRaceGameMode", order = -867)]
public class HazardsRaceGameModeAsset : RaceGameModeAsset  {
  /// <summary>
  /// Named Settings_HazardsRaceGameMode rather than Settings so that it gets its own serialized
  /// name in this inheritance chain.
  /// </summary>
  public Quantum.HazardsRaceGameMode Settings_HazardsRaceGameMode;
  /// <summary>
  /// nameof yields the literal "Settings_HazardsRaceGameMode" and follows any rename at compile
  /// time, so the reported path cannot drift from the field. A hand-typed string could silently go
  /// stale.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return nameof(Settings_HazardsRaceGameMode); } }
  /// <summary>
  /// AssetObject reports the most derived game mode object, the one held in this class's field.
  /// </summary>
  public override AssetObject AssetObject { get { return Settings_HazardsRaceGameMode; } }
  public override void Reset() {
    // Fills only this class's field. Any fields of ancestor wrappers are left to their own Reset
    // overrides, reached through base.Reset.
    if (Settings_HazardsRaceGameMode == null) {
      Settings_HazardsRaceGameMode = new Quantum.HazardsRaceGameMode();
    }
    // base.Reset calls the nearest ancestor override, so reset logic higher in the game mode chain
    // still runs, after this field is filled.
    base.Reset();
  }
}

public static class HazardsRaceGameModeAssetExts
{
    /// <summary>
    /// Typed lookup for HazardsRaceGameMode.
    /// </summary>
    public static HazardsRaceGameModeAsset GetUnityAsset(this Quantum.HazardsRaceGameMode data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<HazardsRaceGameModeAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// The menu path nests under StateBehaviourWithEndFrame, matching the
/// StateBehaviourWithEndFrameAsset base class of this wrapper.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/HitLagOverride_Behaviour", order = -425)]
public class HitLagOverride_BehaviourAsset : StateBehaviourWithEndFrameAsset  {
  /// <summary>
  /// The HitLagOverride_Behaviour data that AssetObject hands out.
  /// </summary>
  public Quantum.HitLagOverride_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.HitLagOverride_Behaviour();
    }
    // Calls the StateBehaviourWithEndFrameAsset chain's Reset after the field is set.
    base.Reset();
  }
}

public static class HitLagOverride_BehaviourAssetExts
{
    /// <summary>
    /// Typed lookup for HitLagOverride_Behaviour.
    /// </summary>
    public static HitLagOverride_BehaviourAsset GetUnityAsset(this Quantum.HitLagOverride_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<HitLagOverride_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/HookLaunch_Behaviour", order = -425)]
public class HookLaunch_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The HookLaunch_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.HookLaunch_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.HookLaunch_Behaviour();
    }
    base.Reset();
  }
}

public static class HookLaunch_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for HookLaunch_Behaviour.
    /// </summary>
    public static HookLaunch_BehaviourAsset GetUnityAsset(this Quantum.HookLaunch_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<HookLaunch_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/HookSwing_Behaviour", order = -425)]
public class HookSwing_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The HookSwing_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.HookSwing_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.HookSwing_Behaviour();
    }
    base.Reset();
  }
}

public static class HookSwing_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for HookSwing_Behaviour.
    /// </summary>
    public static HookSwing_BehaviourAsset GetUnityAsset(this Quantum.HookSwing_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<HookSwing_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Hurt_Behaviour", order = -425)]
public class Hurt_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The Hurt_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.Hurt_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Hurt_Behaviour();
    }
    base.Reset();
  }
}

public static class Hurt_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for Hurt_Behaviour.
    /// </summary>
    public static Hurt_BehaviourAsset GetUnityAsset(this Quantum.Hurt_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<Hurt_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Order -424 puts this after the -425 entries.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Idle_Behaviour", order = -424)]
public class Idle_BehaviourAsset : StateBehaviourAsset  {
  public Quantum.Idle_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Idle_Behaviour();
    }
    base.Reset();
  }
}

public static class Idle_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for Idle_Behaviour.
    /// </summary>
    public static Idle_BehaviourAsset GetUnityAsset(this Quantum.Idle_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<Idle_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/InputCheck_Behaviour", order = -424)]
public class InputCheck_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The InputCheck_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.InputCheck_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.InputCheck_Behaviour();
    }
    base.Reset();
  }
}

public static class InputCheck_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for InputCheck_Behaviour.
    /// </summary>
    public static InputCheck_BehaviourAsset GetUnityAsset(this Quantum.InputCheck_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<InputCheck_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ItemBoxTriggered_Behaviour", order = -424)]
public class ItemBoxTriggered_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ItemBoxTriggered_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ItemBoxTriggered_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ItemBoxTriggered_Behaviour();
    }
    base.Reset();
  }
}

public static class ItemBoxTriggered_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ItemBoxTriggered_Behaviour.
    /// </summary>
    public static ItemBoxTriggered_BehaviourAsset GetUnityAsset(this Quantum.ItemBoxTriggered_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ItemBoxTriggered_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// A plain data asset, not a behaviour. At -692 it is listed after the -744 entries and before
/// JumpSettingsData at -666.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/ItemsData", order = -692)]
public class ItemsDataAsset : AssetBase  {
  /// <summary>
  /// The ItemsData instance edited through this asset.
  /// </summary>
  public Quantum.ItemsData Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ItemsData();
    }
    base.Reset();
  }
}

public static class ItemsDataAssetExts
{
    /// <summary>
    /// Reverse lookup for ItemsData.
    /// </summary>
    public static ItemsDataAsset GetUnityAsset(this Quantum.ItemsData data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ItemsDataAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ItemUseCheck_Behaviour", order = -424)]
public class ItemUseCheck_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ItemUseCheck_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ItemUseCheck_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ItemUseCheck_Behaviour();
    }
    base.Reset();
  }
}

public static class ItemUseCheck_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ItemUseCheck_Behaviour.
    /// </summary>
    public static ItemUseCheck_BehaviourAsset GetUnityAsset(this Quantum.ItemUseCheck_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ItemUseCheck_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/JumpAnticipation_Behaviour", order = -423)]
public class JumpAnticipation_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The JumpAnticipation_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.JumpAnticipation_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.JumpAnticipation_Behaviour();
    }
    base.Reset();
  }
}

public static class JumpAnticipation_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for JumpAnticipation_Behaviour.
    /// </summary>
    public static JumpAnticipation_BehaviourAsset GetUnityAsset(this Quantum.JumpAnticipation_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<JumpAnticipation_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/JumpSettingsData", order = -666)]
public class JumpSettingsDataAsset : AssetBase  {
  /// <summary>
  /// The JumpSettingsData instance edited through this asset.
  /// </summary>
  public Quantum.JumpSettingsData Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.JumpSettingsData();
    }
    base.Reset();
  }
}

public static class JumpSettingsDataAssetExts
{
    /// <summary>
    /// Reverse lookup for JumpSettingsData.
    /// </summary>
    public static JumpSettingsDataAsset GetUnityAsset(this Quantum.JumpSettingsData data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<JumpSettingsDataAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Jump_Behaviour", order = -423)]
public class Jump_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The Jump_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.Jump_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Jump_Behaviour();
    }
    base.Reset();
  }
}

public static class Jump_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for Jump_Behaviour.
    /// </summary>
    public static Jump_BehaviourAsset GetUnityAsset(this Quantum.Jump_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<Jump_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/KnockedOut_Behaviour", order = -422)]
public class KnockedOut_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The KnockedOut_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.KnockedOut_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.KnockedOut_Behaviour();
    }
    base.Reset();
  }
}

public static class KnockedOut_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for KnockedOut_Behaviour.
    /// </summary>
    public static KnockedOut_BehaviourAsset GetUnityAsset(this Quantum.KnockedOut_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<KnockedOut_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/KnockOut_Behaviour", order = -422)]
public class KnockOut_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The KnockOut_Behaviour settings held by this asset, a type separate from KnockedOut_Behaviour
  /// above.
  /// </summary>
  public Quantum.KnockOut_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.KnockOut_Behaviour();
    }
    base.Reset();
  }
}

public static class KnockOut_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for KnockOut_Behaviour.
    /// </summary>
    public static KnockOut_BehaviourAsset GetUnityAsset(this Quantum.KnockOut_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<KnockOut_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/LandLag_Behaviour", order = -421)]
public class LandLag_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The LandLag_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.LandLag_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.LandLag_Behaviour();
    }
    base.Reset();
  }
}

public static class LandLag_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for LandLag_Behaviour.
    /// </summary>
    public static LandLag_BehaviourAsset GetUnityAsset(this Quantum.LandLag_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<LandLag_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Second race game mode under the same RaceGameMode menu branch, ordered -863, just after
/// HazardsRaceGameMode at -867.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/LapsRaceGameMode", order = -863)]
public class LapsRaceGameModeAsset : RaceGameModeAsset  {
  /// <summary>
  /// Uniquely named field, as with the other game mode wrappers.
  /// </summary>
  public Quantum.LapsRaceGameMode Settings_LapsRaceGameMode;
  /// <summary>
  /// Reports "Settings_LapsRaceGameMode" via nameof, the same way HazardsRaceGameModeAsset does.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return nameof(Settings_LapsRaceGameMode); } }
  public override AssetObject AssetObject { get { return Settings_LapsRaceGameMode; } }
  public override void Reset() {
    if (Settings_LapsRaceGameMode == null) {
      Settings_LapsRaceGameMode = new Quantum.LapsRaceGameMode();
    }
    // Defers to RaceGameModeAsset's chain once its own field is filled.
    base.Reset();
  }
}

public static class LapsRaceGameModeAssetExts
{
    /// <summary>
    /// Typed lookup for LapsRaceGameMode.
    /// </summary>
    public static LapsRaceGameModeAsset GetUnityAsset(this Quantum.LapsRaceGameMode data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<LapsRaceGameModeAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Laser_Behaviour", order = -421)]
public class Laser_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The Laser_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.Laser_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Laser_Behaviour();
    }
    base.Reset();
  }
}

public static class Laser_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for Laser_Behaviour.
    /// </summary>
    public static Laser_BehaviourAsset GetUnityAsset(this Quantum.Laser_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<Laser_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Launched_Behaviour", order = -421)]
public class Launched_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The Launched_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.Launched_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Launched_Behaviour();
    }
    base.Reset();
  }
}

public static class Launched_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for Launched_Behaviour.
    /// </summary>
    public static Launched_BehaviourAsset GetUnityAsset(this Quantum.Launched_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<Launched_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Derives directly from SpeedRunnersBaseGameModeAsset rather than from RaceGameModeAsset, so its
/// menu path is one level shallower.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/MechanicTutorialGameMode", order = -862)]
public class MechanicTutorialGameModeAsset : SpeedRunnersBaseGameModeAsset  {
  public Quantum.MechanicTutorialGameMode Settings_MechanicTutorialGameMode;
  /// <summary>
  /// Reports this class's own field name, so the path never points at a field of a sibling game
  /// mode.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return nameof(Settings_MechanicTutorialGameMode); } }
  public override AssetObject AssetObject { get { return Settings_MechanicTutorialGameMode; } }
  public override void Reset() {
    if (Settings_MechanicTutorialGameMode == null) {
      Settings_MechanicTutorialGameMode = new Quantum.MechanicTutorialGameMode();
    }
    // Calls the SpeedRunnersBaseGameModeAsset chain's Reset.
    base.Reset();
  }
}

public static class MechanicTutorialGameModeAssetExts
{
    /// <summary>
    /// Typed lookup for MechanicTutorialGameMode.
    /// </summary>
    public static MechanicTutorialGameModeAsset GetUnityAsset(this Quantum.MechanicTutorialGameMode data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<MechanicTutorialGameModeAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ModifyBlastzone_Behaviour", order = -420)]
public class ModifyBlastzone_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ModifyBlastzone_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ModifyBlastzone_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ModifyBlastzone_Behaviour();
    }
    base.Reset();
  }
}

public static class ModifyBlastzone_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ModifyBlastzone_Behaviour.
    /// </summary>
    public static ModifyBlastzone_BehaviourAsset GetUnityAsset(this Quantum.ModifyBlastzone_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ModifyBlastzone_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ModifyCameraManagerData_Behaviour", order = -420)]
public class ModifyCameraManagerData_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ModifyCameraManagerData_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ModifyCameraManagerData_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ModifyCameraManagerData_Behaviour();
    }
    base.Reset();
  }
}

public static class ModifyCameraManagerData_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ModifyCameraManagerData_Behaviour.
    /// </summary>
    public static ModifyCameraManagerData_BehaviourAsset GetUnityAsset(this Quantum.ModifyCameraManagerData_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ModifyCameraManagerData_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ModifyContinuousRotation_Behaviour", order = -420)]
public class ModifyContinuousRotation_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ModifyContinuousRotation_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ModifyContinuousRotation_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ModifyContinuousRotation_Behaviour();
    }
    base.Reset();
  }
}

public static class ModifyContinuousRotation_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ModifyContinuousRotation_Behaviour.
    /// </summary>
    public static ModifyContinuousRotation_BehaviourAsset GetUnityAsset(this Quantum.ModifyContinuousRotation_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ModifyContinuousRotation_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ModifyStageEdge_Behaviour", order = -420)]
public class ModifyStageEdge_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ModifyStageEdge_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ModifyStageEdge_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ModifyStageEdge_Behaviour();
    }
    base.Reset();
  }
}

public static class ModifyStageEdge_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ModifyStageEdge_Behaviour.
    /// </summary>
    public static ModifyStageEdge_BehaviourAsset GetUnityAsset(this Quantum.ModifyStageEdge_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ModifyStageEdge_BehaviourAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ModifyStageElementAnimation_Behaviour", order = -420)]
public class ModifyStageElementAnimation_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The ModifyStageElementAnimation_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.ModifyStageElementAnimation_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ModifyStageElementAnimation_Behaviour();
    }
    base.Reset();
  }
}

public static class ModifyStageElementAnimation_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for ModifyStageElementAnimation_Behaviour.
    /// </summary>
    public static ModifyStageElementAnimation_BehaviourAsset GetUnityAsset(this Quantum.ModifyStageElementAnimation_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<ModifyStageElementAnimation_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// A plain data asset at order -588, listed after the -666 and -692 entries.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/MovesetLimiterData", order = -588)]
public class MovesetLimiterDataAsset : AssetBase  {
  /// <summary>
  /// The MovesetLimiterData instance edited through this asset.
  /// </summary>
  public Quantum.MovesetLimiterData Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.MovesetLimiterData();
    }
    base.Reset();
  }
}

public static class MovesetLimiterDataAssetExts
{
    /// <summary>
    /// Reverse lookup for MovesetLimiterData.
    /// </summary>
    public static MovesetLimiterDataAsset GetUnityAsset(this Quantum.MovesetLimiterData data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<MovesetLimiterDataAsset>(data);
        }
        return null;
    }
}

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/MoveToEdge_Behaviour", order = -420)]
public class MoveToEdge_BehaviourAsset : StateBehaviourAsset  {
  /// <summary>
  /// The MoveToEdge_Behaviour settings held by this asset.
  /// </summary>
  public Quantum.MoveToEdge_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.MoveToEdge_Behaviour();
    }
    base.Reset();
  }
}

public static class MoveToEdge_BehaviourAssetExts
{
    /// <summary>
    /// Reverse lookup for MoveToEdge_Behaviour.
    /// </summary>
    public static MoveToEdge_BehaviourAsset GetUnityAsset(this Quantum.MoveToEdge_Behaviour data)
    {
        if (data != null)
        {
            return UnityDB.FindAsset<MoveToEdge_BehaviourAsset>(data);
        }
        return null;
    }
}

/// <summary>
/// Second wrapper built on StateBehaviourWithEndFrameAsset, so it shares the nested menu path used
/// by HitLagOverride_Behaviour.
/// </summary>
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/NotifyFreezeRayAIDodge_Behaviour", order = -419)]
public class NotifyFreezeRayAIDodge_BehaviourAsset : StateBehaviourWithEndFrameAsset  {
  /// <summary>
  /// The NotifyFreezeRayAIDodge_Behaviour settings that AssetObject returns.
  /// </summary>
  public Quantum.NotifyFreezeRayAIDodge_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }
  /// <summary>
  /// Same guard as every wrapper: an existing Settings survives a Reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.NotifyFreezeRayAIDodge_Behaviour();
    }
    // Calls the StateBehaviourWithEndFrameAsset chain's Reset once Settings is set.
    base.Reset();
  }
}
