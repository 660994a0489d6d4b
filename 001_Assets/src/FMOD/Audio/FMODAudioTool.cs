/*
 * Plays sound effects and music through FMOD Studio on behalf of the AudioTool base class.
 * Initialize fills one list of FMODAudioInstance per category hash. PlaySFX applies the per-source
 * priority rule, takes a slot from the sfxEvents pool, records the new instance in its category
 * list, then starts and releases the FMOD event. Each Unity frame, Update reads the predicted
 * Quantum frame and prunes and repositions the tracked instances; the stop, volume and parameter
 * calls search those same lists. Music keeps its own list of event instances, and bank loading
 * runs coroutines that raise StaltaRioudioSystem.BankLoaded, which LoadBanks counts down to
 * BankListLoaded.
 */
using FMOD.Studio;
using FMODUnity;
using Quantum;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Pairs an FMOD event path with its EventInstance handle and the source ID that played it; as a
/// struct kept in a List, any change to a copy must be written back, as CreateSFXEvent does.
/// </summary>
[Serializable]
public struct FMODSFXEvent
{
    public string EventID;
    public EventInstance EventInstance;
    /// <summary>
    /// -1 marks a slot with no source; PlaySFX stores either entity.Index or the caller's source ID
    /// here, and the per-source checks compare against this field.
    /// </summary>
    public int SourceID;

    /// <summary>
    /// Builds an empty pool slot with a blank handle, a null EventID and SourceID -1;
    /// GetFreeSFXEventIndex appends one of these when no stopped slot exists.
    /// </summary>
    public static FMODSFXEvent Default()
    {
        return new FMODSFXEvent()
        {
            EventInstance = new EventInstance { },
            SourceID = -1,
        };
    }
}

/// <summary>
/// Adds the FMOD event record to the base instance data (entity, source, priority, base volume,
/// flags), which PlaySFX fills in.
/// </summary>
[Serializable]
public class FMODAudioInstance : AudioInstance
{
    public FMODSFXEvent EventReference;
}

public class FMODAudioTool : AudioTool
{
    /// <summary>
    /// Keyed by HashString.Hash of each category; every SFX lookup goes through
    /// TryGetCategoryAudioInstances on this map, so a category missing from Initialize cannot play
    /// or stop sounds.
    /// </summary>
    private Dictionary<int, List<FMODAudioInstance>> audioInstancesDict = new Dictionary<int, List<FMODAudioInstance>>();
    /// <summary>
    /// Music slots, reused once an instance reports STOPPED; StopAllMusic empties the list.
    /// </summary>
    private List<EventInstance> musicEventInstances = new List<EventInstance>();
    /// <summary>
    /// Pool of sound-effect records, reused by slot index; GetSFXEvents hands out this live list.
    /// </summary>
    private List<FMODSFXEvent> sfxEvents = new List<FMODSFXEvent>();
    /// <summary>
    /// Identifiers (AssetReference.ToString()) still awaited by LoadBanks; BankLoadedFromList
    /// removes them one by one.
    /// </summary>
    private List<string> banksLoading = new List<string>();

    #region MonoBehavior

    /// <summary>
    /// When no Quantum runner is running, frame stays null, and UpdateAudioInstances then drops
    /// every instance that follows an entity because its existence cannot be checked.
    /// </summary>
    private void Update()
    {
        Frame frame = null;
       
        if(QuantumRunner.Default != null && QuantumRunner.Default.IsRunning)
        {
            frame = QuantumRunner.Default.Game.Frames.Predicted;
        }

        foreach(List<FMODAudioInstance> audioInstances in audioInstancesDict.Values)
        {
            UpdateAudioInstances(frame, audioInstances);
        }
    }

    #endregion MonoBehavior

    #region FMOD API

    /// <summary>
    /// Iterates backwards so RemoveAt(i) shifts only entries already visited. An entry leaves the
    /// list when FMOD reports STOPPED, or when it follows an entity and there is no frame or the
    /// entity no longer exists; removal only ends tracking, with no stop call on the event.
    /// </summary>
    private unsafe void UpdateAudioInstances(Frame frame, List<FMODAudioInstance> audioInstances)
    {
        for (int i = audioInstances.Count - 1; i >= 0; i--)
        {
            FMODAudioInstance audioInstance = audioInstances[i];
            audioInstance.EventReference.EventInstance.getPlaybackState(out PLAYBACK_STATE state);

            if (state == PLAYBACK_STATE.STOPPED)
            {
                audioInstances.RemoveAt(i);
                continue;
            }

            if(audioInstance.FollowEntity)
            {
                if (frame != null && frame.Exists(audioInstance.Entity))
                {
                    // An existing entity without a Transform2D keeps its entry, and its position
                    // is left unchanged.
                    if (frame.TryGetTransform(audioInstance.Entity, out Transform2D* transformAudioInstance))
                    {
                        Vector3 position = transformAudioInstance->Position.ToUnityVector3();
                        // The z component comes from the event's current 3D attributes rather than
                        // from the converted entity position, so only the other two axes track the
                        // entity.
                        audioInstance.EventReference.EventInstance.get3DAttributes(out FMOD.ATTRIBUTES_3D att);
                        position.z = att.position.z;
                        audioInstance.EventReference.EventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
                    }
                }
                else
                {
                    audioInstances.RemoveAt(i);
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// On success, release in FMOD Studio marks the instance to be destroyed once it stops, so no
    /// later cleanup call is needed; on failure the instance stays unreleased and the event path
    /// and result code are logged.
    /// </summary>
    private void PlaySFXEvent(FMODSFXEvent sfxEvent)
    {
        var result = sfxEvent.EventInstance.start();
        if (result == FMOD.RESULT.OK)
        {
            sfxEvent.EventInstance.release();
        }
        else
        {
            Debug.LogError("Error playing FMOD event '" + sfxEvent.EventID + "', error code:" + result.ToString());
        }
    }

    /// <summary>
    /// Reuses a stopped pool slot or appends one, creates a fresh FMOD instance at the optional
    /// location, and writes the struct back into the pool; the returned copy shares the same
    /// instance handle as the pool entry.
    /// </summary>
    public FMODSFXEvent CreateSFXEvent(string eventID, Vector3? location = null, int entityIndex = -1)
    {
        int idx = GetFreeSFXEventIndex();
        FMODSFXEvent instance = sfxEvents[idx];
        instance.EventID = eventID;
        instance.EventInstance = CreateEventIntance(eventID, location);
        instance.SourceID = entityIndex;
        
        sfxEvents[idx] = instance;

        return instance;
    }

    /// <summary>
    /// Gameplay mode matches only instances with FromGameplay set, Menu mode matches only those
    /// without it, and any other mode matches every instance.
    /// </summary>
    protected bool IsAudioInstanceFromContext(AudioContextStopMode stopMode, FMODAudioInstance audioInstance)
    {
        if(stopMode == AudioContextStopMode.Gameplay && !audioInstance.FromGameplay)
        {
            return false;
        }
        else if(stopMode == AudioContextStopMode.Menu && audioInstance.FromGameplay)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the first slot whose instance reports STOPPED; otherwise the pool grows by one
    /// Default slot. Example: with three slots all playing, a slot is appended and index 3 is
    /// returned.
    /// </summary>
    private int GetFreeSFXEventIndex()
    {
        for (int i = 0; i < sfxEvents.Count; i++)
        {
            FMODSFXEvent instance = sfxEvents[i];

            instance.EventInstance.getPlaybackState(out PLAYBACK_STATE state);

            if (state == PLAYBACK_STATE.STOPPED)
            {                 
                return i;
            }
        }

        sfxEvents.Add(FMODSFXEvent.Default());
        
        return sfxEvents.Count - 1;
    }

    /// <summary>
    /// Same reuse rule as the SFX pool, but appends a blank EventInstance that PlayMusic overwrites
    /// right away.
    /// </summary>
    private int GetFreeMusicInstanceIndex()
    {
        for (int i = 0; i < musicEventInstances.Count; i++)
        {
            EventInstance instance = musicEventInstances[i];

            instance.getPlaybackState(out PLAYBACK_STATE state);

            if (state == PLAYBACK_STATE.STOPPED)
            {
                return i;
            }
        }

        musicEventInstances.Add(new EventInstance());
        return musicEventInstances.Count - 1;
    }

    /// <summary>
    /// The event is looked up by path through RuntimeManager; 3D attributes are set only when a
    /// location is given.
    /// </summary>
    private EventInstance CreateEventIntance(string eventID, Vector3? location = null)
    {
        var eventInstance = RuntimeManager.CreateInstance(eventID);
        if (location != null)
        {
            eventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(location.Value));
        }
        return eventInstance;
    }

    // A coroutine is used to support Delay as we can't use System.Threading.thread.sleep (it would block the whole thread)
    IEnumerator PlaySFXDelayed(HashString categoryID, string eventID, EntityRef entity, int sourceID, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false)
    {
        // The deferred call passes delay 0 so it plays immediately instead of scheduling itself
        // again; the category list and priority checks are evaluated only after the wait.
        yield return new WaitForSeconds(delay);

        PlaySFX(categoryID, eventID, entity, sourceID, position, 0, followEntity, priority, fromGameplay);
    }

    /// <summary>
    /// The multiple-instances flag is filled in even when the lookup fails; on a missing key
    /// audioInstances comes back null and an error is logged, so every caller returns early.
    /// </summary>
    public bool TryGetCategoryAudioInstances(HashString categoryID, out List<FMODAudioInstance> audioInstances, out bool allowmultipleSoundPerSource)
    {
        audioInstances = null;
        allowmultipleSoundPerSource = AudioInstanceCategoryID.AllowsMultipleInstancesPerSource(categoryID);

        if (audioInstancesDict.TryGetValue(categoryID.Hash, out audioInstances))
        {
            return true;
        }

        Log.Error("Non existing audio instances for the specified categoryID: " + categoryID);

        return false;
    }

    #endregion FMOD API

    #region AudioTool overrides
    /// <summary>
    /// Must run before any SFX call. Dictionary.Add throws if two categories share a hash or if
    /// Initialize runs twice.
    /// </summary>
    public override void Initialize()
    {
        List<HashString> allCategories = AudioInstanceCategoryID.GetAllCategories();

        for(int i = 0; i < allCategories.Count; ++i)
        {
            audioInstancesDict.Add(allCategories[i].Hash, new List<FMODAudioInstance>());
        }
    }

    /// <summary>
    /// Single path behind every public PlaySFX overload; a positive delay defers the whole call to
    /// a coroutine on audioSystem.
    /// </summary>
    protected override void PlaySFX(HashString categoryID, string eventID, EntityRef entity, int sourceID, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false)
    {
        if (delay > 0)
        {
            audioSystem.StartCoroutine(PlaySFXDelayed(categoryID, eventID, entity, sourceID, position, delay, followEntity, priority, fromGameplay));
            return;
        }

        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;
 
        FMODAudioInstance instance = null;

        // In categories that allow one sound per source, an existing instance with the same source
        // and equal or higher priority drops the request, while a lower-priority one is stopped at
        // once. Example: existing priority 2 and new priority 2 returns without playing; new
        // priority 3 stops the old event and plays the new one.
        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];

            if (instance.EventReference.SourceID == sourceID)
            {
                if(!allowmultipleSoundPerSource)
                {
                    if (priority <= instance.Priority) return;
                    instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                }
            }
        }

        FMODSFXEvent sfxEvent = CreateSFXEvent(eventID, position, sourceID);
        FMODAudioInstance newInstance = new FMODAudioInstance()
        {
            Entity = entity,
            FromGameplay = fromGameplay,
            SourceID = sourceID,
            EventReference = sfxEvent,
            FollowEntity = followEntity,
            Priority = priority,

        };

        // The volume is read before start and kept as BaseVolume; SetEventVolume and
        // SetInstanceVolume scale from it, so multipliers do not compound. Example: base 0.8 with
        // multiplier 0.5 gives 0.4, and a later multiplier of 1 restores 0.8.
        sfxEvent.EventInstance.getVolume(out float volume);
        newInstance.BaseVolume = volume;

        // The instance is tracked before start, so a failed start stays listed until Update sees
        // it STOPPED.
        audioInstances.Add(newInstance);
        PlaySFXEvent(sfxEvent);
    }

    public override void PlaySFX(HashString categoryID, string eventID, EntityRef entity, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false)
    {
        // Uses entity.Index as the source ID, so the per-source rule and
        // StopAllSFXFromSource(entity) compare the same number.
        PlaySFX(categoryID, eventID, entity, entity.Index, position, delay, followEntity, priority, fromGameplay);
    }

    public override void PlaySFX(HashString categoryID, string eventID, int sourceID, Vector3? position = null, float delay = 0, int priority = 0, bool fromGameplay = false)
    {
        // No entity is attached, so following is turned off.
        PlaySFX(categoryID, eventID, EntityRef.None, sourceID, position, delay, false, priority, fromGameplay);
    }

    public override void PlaySFX(HashString categoryID, string eventID, int sourceID, float delay = 0, int priority = 0, bool fromGameplay = false)
    {
        // Passes Vector3.zero instead of null, so the event is placed at the world origin.
        PlaySFX(categoryID, eventID, EntityRef.None, sourceID, Vector3.zero, delay, false, priority, fromGameplay);
    }

    /// <summary>
    /// Stops and releases each instance whose source ID equals the entity index and whose event
    /// path matches; entries stay in the list until Update sees them STOPPED.
    /// </summary>
    public override void StopSFX(HashString categoryID, AudioContextStopMode stopMode , string eventID , EntityRef entity)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        FMODAudioInstance instance = null;

        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];
            if (instance.SourceID == entity.Index && instance.EventReference.EventID == eventID)
            {
                instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                instance.EventReference.EventInstance.release();
            }
        }
    }

    /// <summary>
    /// Like the entity overload, but matches a raw source ID and also requires the stop mode to
    /// match the instance's context.
    /// </summary>
    public override void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, int sourceID)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        FMODAudioInstance instance = null;

        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];
            if (IsAudioInstanceFromContext(stopMode, instance) && instance.SourceID == sourceID && instance.EventReference.EventID == eventID)
            {
                instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                instance.EventReference.EventInstance.release();
            }
        }
    }

    /// <summary>
    /// Stops every event from the entity's index whose context matches, whatever the event path.
    /// </summary>
    public override void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, EntityRef entity)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        FMODAudioInstance instance = null;

        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];
            if (IsAudioInstanceFromContext(stopMode, instance) && instance.SourceID == entity.Index)
            {
                instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                instance.EventReference.EventInstance.release();
            }
        }
    }


    public override void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, int sourceID)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        FMODAudioInstance instance = null;

        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];
            if (IsAudioInstanceFromContext(stopMode, instance) && instance.SourceID == sourceID)
            {
                instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                instance.EventReference.EventInstance.release();
            }
        }
    }

    /// <summary>
    /// Stops every instance in the category that matches the context.
    /// </summary>
    public override void StopAllSFX(HashString categoryID, AudioContextStopMode stopMode)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        FMODAudioInstance instance = null;

        for (int i = 0; i < audioInstances.Count; ++i)
        {
            instance = audioInstances[i];
            if (IsAudioInstanceFromContext(stopMode, instance))
            {
                instance.EventReference.EventInstance.stop(STOP_MODE.IMMEDIATE);
                instance.EventReference.EventInstance.release();
            }
        }
    }

    /// <summary>
    /// Applies the context-filtered stop to each registered category in turn.
    /// </summary>
    public override void StopAllSFX(AudioContextStopMode stopMode)
    {
        List<HashString> allCategories = AudioInstanceCategoryID.GetAllCategories();

        for (int i = 0; i < allCategories.Count; ++i)
        {
            StopAllSFX(allCategories[i], stopMode);
        }
    }

    /// <summary>
    /// Either clears all music or stops only earlier instances of the same event, so replaying an
    /// event restarts it instead of layering a second copy; the new instance is then started and
    /// released like a sound effect.
    /// </summary>
    public override void PlayMusic(string eventID, bool stopAllMusic)
    {
        if (stopAllMusic)
        {
            StopAllMusic();
        }
        else
        {
            StopMusic(eventID);
        }

        int idx = GetFreeMusicInstanceIndex();
        musicEventInstances[idx] = CreateEventIntance(eventID);
        var result = musicEventInstances[idx].start();
        if (result == FMOD.RESULT.OK)
        {
            musicEventInstances[idx].release();
        }
        else
        {
            Debug.LogError("Error playing FMOD event " + eventID + ", :" + result.ToString());
        }
    }

    /// <summary>
    /// Matches on the path from the event description, so eventID must be the full event path;
    /// stopped entries stay in the list for reuse by GetFreeMusicInstanceIndex.
    /// </summary>
    public override void StopMusic(string eventID)
    {
        for (int i = 0; i < musicEventInstances.Count; i++)
        {
            musicEventInstances[i].getDescription(out EventDescription eventDescription);
            eventDescription.getPath(out string path);

            if (path == eventID)
            {
                musicEventInstances[i].stop(STOP_MODE.IMMEDIATE);
                musicEventInstances[i].release();
            }
        }
    }

    /// <summary>
    /// After stopping and releasing each instance, the list is cleared, so the next PlayMusic
    /// appends at index 0.
    /// </summary>
    public override void StopAllMusic()
    {
        foreach (var sound in musicEventInstances)
        {
            sound.stop(STOP_MODE.IMMEDIATE);
            sound.release();
        }

        musicEventInstances.Clear();

    }

    /// <summary>
    /// Both checks must pass: StudioSystem.getEvent must return OK, and PathToGUID must not throw,
    /// since any exception is caught and yields false.
    /// </summary>
    public override bool EventExist(string eventID)
    {

        if (RuntimeManager.StudioSystem.getEvent(eventID, out var _) != FMOD.RESULT.OK)
            return false;

        try
        {
            RuntimeManager.PathToGUID(eventID);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public override void SetBusVolume(string busName, float volume)
    {
        // The name is prefixed with the FMOD bus path root, so callers pass names relative to it.
        RuntimeManager.GetBus("bus:/" + busName).setVolume(volume);
    }

    public override float GetBusVolume(string busName)
    {
        var bus = RuntimeManager.GetBus("bus:/" + busName);

        bus.getVolume(out var volume);
        return volume;
    }

    /// <summary>
    /// A null or invalid reference returns silently without raising BankLoaded for that identifier.
    /// </summary>
    public override void LoadBank(AssetReference bank, string identifier)
    {
        if (bank == null || !bank.RuntimeKeyIsValid())
        {
            return;
        }

        audioSystem.StartCoroutine(LoadBankRoutine(bank, identifier));
    }

    /// <summary>
    /// Waits one frame at a time until RuntimeManager reports that all banks are loaded and no
    /// sample data is still loading, then raises BankLoaded; since it waits on every bank, the
    /// signal can come later than this bank's own load.
    /// </summary>
    IEnumerator LoadBankRoutine(AssetReference bank, string identifier)
    {
        RuntimeManager.LoadBank(bank);

        while (!RuntimeManager.HaveAllBanksLoaded)
        {
            yield return null;
        }

        while (RuntimeManager.AnySampleDataLoading())
        {
            yield return null;
        }

        StaltaRioudioSystem.BankLoaded?.Invoke(identifier);
    }

    /// <summary>
    /// All identifiers are recorded before any load starts, because a coroutine whose conditions
    /// already hold can raise BankLoaded synchronously inside StartCoroutine and would otherwise
    /// empty the list after the first bank.
    /// </summary>
    public override void LoadBanks(List<AssetReference> banks)
    {
        StaltaRioudioSystem.BankLoaded += BankLoadedFromList;

        foreach (var bank in banks)
        {
            banksLoading.Add(bank.ToString());
        }

        for (int i = 0; i < banks.Count; ++i)
        {
            AssetReference bank = banks[i];

            LoadBank(bank, bank.ToString());
        }

    }

    /// <summary>
    /// List.Remove drops one occurrence, so duplicate identifiers each need their own notification;
    /// when none remain, the handler unsubscribes and BankListLoaded fires once.
    /// </summary>
    private void BankLoadedFromList(string identifier)
    {
        banksLoading.Remove(identifier);
        if (banksLoading.Count == 0)
        {
            StaltaRioudioSystem.BankLoaded -= BankLoadedFromList;
            StaltaRioudioSystem.BankListLoaded?.Invoke();
        }
    }

    /// <summary>
    /// Returns the pool list itself, not a copy.
    /// </summary>
    public List<FMODSFXEvent> GetSFXEvents()
    {
        return sfxEvents;
    }

    public override void UnLoadBank(AssetReference bank)
    {
        RuntimeManager.UnloadBank(bank);
    }

    /// <summary>
    /// The caller's list is cleared after each bank is unloaded.
    /// </summary>
    public override void UnLoadBanks(List<AssetReference> banks)
    {
        for (int i = 0; i < banks.Count; i++)
        {
            RuntimeManager.UnloadBank(banks[i]);
        }
        banks.Clear();
    }

    /// <summary>
    /// Matches instances on entity equality and event path, and sets each volume to BaseVolume
    /// times the multiplier.
    /// </summary>
    public override void SetEventVolume(HashString categoryID, string eventID, EntityRef entity, float volumeMultiplier)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        if (audioInstances.Count > 0)
        {
            for (int i = 0; i < audioInstances.Count; i++)
            {
                FMODAudioInstance sound = audioInstances[i];
                if (entity == sound.Entity && sound.EventReference.EventID == eventID)
                {
                    sound.EventReference.EventInstance.setVolume(sound.BaseVolume * volumeMultiplier);

                }
            }
        }
    }

    /// <summary>
    /// Same scaling as SetEventVolume, but for every event of the entity in the category.
    /// </summary>
    public override void SetInstanceVolume(HashString categoryID, EntityRef entity, float volumeMultiplier)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        if (audioInstances.Count > 0)
        {
            for (int i = 0; i < audioInstances.Count; i++)
            {
                FMODAudioInstance sound = audioInstances[i];
                if (entity == sound.Entity)
                {
                    sound.EventReference.EventInstance.setVolume(sound.BaseVolume * volumeMultiplier);

                }
            }
        }
    }

    public override bool IsBankLoaded(string bankID)
    {
        return RuntimeManager.HasBankLoaded(bankID);
    }

    /// <summary>
    /// With globalParameters set, a Studio-wide parameter is written and no instance is touched.
    /// Otherwise, instances of the event get the value when entity is None, or when a running frame
    /// shows the instance's entity exists and equals entity; with no runner, only a call with None
    /// has any effect.
    /// </summary>
    public override void SetParameterFloatSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, float parameterValue, bool globalParameters = false)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        Frame frame = null;

        if (QuantumRunner.Default != null && QuantumRunner.Default.IsRunning)
        {
            frame = QuantumRunner.Default.Game.Frames.Predicted;
        }

        if (globalParameters)
        {
            RuntimeManager.StudioSystem.setParameterByName(parameterID, parameterValue);
            return;
        }

        for (int i = audioInstances.Count - 1; i >= 0; i--)
        {
            FMODAudioInstance audioInstance = audioInstances[i];
            if (audioInstance.EventReference.EventID == eventID  && (((frame != null && frame.Exists(audioInstance.Entity) && audioInstance.Entity == entity) || entity == EntityRef.None)))
            {
                audioInstance.EventReference.EventInstance.setParameterByName(parameterID, parameterValue);
            }
        }
    }

    /// <summary>
    /// Same matching as SetParameterFloatSFX, but sets the parameter by label name instead of a
    /// numeric value.
    /// </summary>
    public override void SetParameterStringSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, string parameterValue, bool globalParameters = false)
    {
        if (!TryGetCategoryAudioInstances(categoryID, out var audioInstances, out var allowmultipleSoundPerSource)) return;

        Frame frame = null;

        if (QuantumRunner.Default != null && QuantumRunner.Default.IsRunning)
        {
            frame = QuantumRunner.Default.Game.Frames.Predicted;
        }

        if (globalParameters)
        {
            RuntimeManager.StudioSystem.setParameterByNameWithLabel(parameterID, parameterValue);
            return;
        }

        for (int i = audioInstances.Count - 1; i >= 0; i--)
        {
            FMODAudioInstance audioInstance = audioInstances[i];
            if (audioInstance.EventReference.EventID == eventID && (((frame != null && frame.Exists(audioInstance.Entity) && audioInstance.Entity == entity) || entity == EntityRef.None)))
            {
                audioInstance.EventReference.EventInstance.setParameterByNameWithLabel(parameterID, parameterValue);
            }
        }
    }

    #endregion AudioTool overrides
}
