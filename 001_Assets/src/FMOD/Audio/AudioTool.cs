/*
 * Defines the contract an audio backend must fulfil: sound effects grouped by category and event
 * that are played, stopped, re-volumed and parameterised, plus music, bus volume and bank loading.
 * A sound's source is named either by a Quantum EntityRef or by an integer source ID, so the play
 * and stop calls come in both forms. AudioInstance is a plain record of fields with no behavior of
 * its own.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Base class for implementing the audio systems
/// </summary>
public abstract class AudioTool : StellarMonoBehaviour
{
    public abstract void Initialize();
    /// <summary>
    /// Takes both an entity and a source ID, giving subclasses one path the public overloads can
    /// share; callers outside the hierarchy cannot reach it.
    /// </summary>
    protected abstract void PlaySFX(HashString categoryID, string eventID, EntityRef entity, int sourceID, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false);
    public abstract void PlaySFX(HashString categoryID, string eventID, EntityRef entity, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false);
    public abstract void PlaySFX(HashString categoryID, string eventID, int sourceID, Vector3? position = null, float delay = 0, int priority = 0, bool fromGameplay = false);
    /// <summary>
    /// A float fourth argument picks this overload, as a float cannot convert to the Vector3? of
    /// the one above, e.g. PlaySFX(cat, evt, 3, 0.5f).
    /// </summary>
    public abstract void PlaySFX(HashString categoryID, string eventID, int sourceID, float delay = 0, int priority = 0, bool fromGameplay = false);
    public abstract void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, EntityRef entity);
    public abstract void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, int sourceID);
    public abstract void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, EntityRef entity);
    public abstract void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, int sourceID);
    public abstract void StopAllSFX(HashString categoryID, AudioContextStopMode stopMode);
    public abstract void StopAllSFX(AudioContextStopMode stopMode);
    public abstract void PlayMusic(string eventID, bool stopAllMusic);
    public abstract void StopMusic(string eventID);
    public abstract void StopAllMusic();
    public abstract bool EventExist(string eventID);
    public abstract void SetBusVolume(string busName, float volume);
    public abstract float GetBusVolume(string busName);
    /// <summary>
    /// Only entity-keyed forms exist for the volume and parameter setters; there is no source-ID
    /// overload.
    /// </summary>
    public abstract void SetEventVolume(HashString categoryID, string eventID, EntityRef entity, float volumeMultiplier);
    public abstract void SetInstanceVolume(HashString categoryID, EntityRef entity, float volumeMultiplier);
    public abstract void LoadBank(AssetReference bank, string identifier);
    public abstract void LoadBanks(List<AssetReference> banks);
    public abstract void UnLoadBank(AssetReference bank);
    public abstract void UnLoadBanks(List<AssetReference> banks);
    public abstract bool IsBankLoaded(string bankID);
    public abstract void SetParameterFloatSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, float parameterValue, bool globalParameters = false);
    public abstract void SetParameterStringSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, string parameterValue, bool globalParameters = false);
}

/// <summary>
/// Public mutable fields with no constructor, so every field holds its default (default Entity,
/// SourceID 0, BaseVolume 0, false flags, Priority 0) until set.
/// </summary>
public class AudioInstance
{
    public EntityRef Entity;
    public int SourceID;
    public float BaseVolume;
    public bool FollowEntity;
    public bool FromGameplay;
    public int Priority;
}
