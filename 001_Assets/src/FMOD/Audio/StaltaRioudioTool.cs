/*
 * Satisfies every AudioTool member with no effect: queries answer as if nothing exists or is
 * loaded, and every command returns at once without reading its arguments. No state is kept, so
 * calls may come in any order and any number of times.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class StaltaRioudioTool : AudioTool
{
    public override bool EventExist(string eventID)
    {
        // False for any ID, null included, so a caller that checks before playing never plays.
        return false;
    }

    public override float GetBusVolume(string busName)
    {
        // Always 0, even right after SetBusVolume, which stores nothing: setting 0.8 and then
        // reading returns 0.
        return 0f;
    }

    public override void Initialize()
    {
    }

    public override bool IsBankLoaded(string bankID)
    {
        // False even for a bank just passed to LoadBank.
        return false;
    }

    /// <summary>
    /// The AssetReference is never touched, so no Addressables load starts here.
    /// </summary>
    public override void LoadBank(AssetReference bank, string identifier)
    {
    }

    /// <summary>
    /// A null or empty list is accepted, since it is never read.
    /// </summary>
    public override void LoadBanks(List<AssetReference> banks)
    {
    }

    public override void PlayMusic(string eventID, bool stopAllMusic)
    {
    }

    public override void PlaySFX(HashString categoryID, string eventID, EntityRef entity, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false)
    {
    }

    public override void PlaySFX(HashString categoryID, string eventID, int sourceID, Vector3? position = null, float delay = 0, int priority = 0, bool fromGameplay = false)
    {
    }

    public override void PlaySFX(HashString categoryID, string eventID, int sourceID, float delay = 0, int priority = 0, bool fromGameplay = false)
    {
    }

    public override void SetBusVolume(string busName, float volume)
    {
    }

    public override void SetEventVolume(HashString categoryID, string eventID, EntityRef entity, float volumeMultiplier)
    {
    }

    public override void SetInstanceVolume(HashString categoryID, EntityRef entity, float volumeMultiplier)
    {
    }

    public override void SetParameterFloatSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, float parameterValue, bool globalParameters = false)
    {
    }

    public override void SetParameterStringSFX(HashString categoryID, string eventID, EntityRef entity, string parameterID, string parameterValue, bool globalParameters = false)
    {
    }

    public override void StopAllMusic()
    {
    }

    /// <summary>
    /// Stop calls return quietly even when nothing is playing, since nothing ever plays through
    /// this class.
    /// </summary>
    public override void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, EntityRef entity)
    {
    }

    public override void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode, int sourceID)
    {
    }

    public override void StopAllSFX(HashString categoryID, AudioContextStopMode stopMode)
    {
    }

    public override void StopAllSFX(AudioContextStopMode stopMode)
    {
    }

    public override void StopMusic(string eventID)
    {
    }

    public override void StopSFX(HashString categoryID, AudioContextStopMode stopMode , string eventID , EntityRef entity)
    {
    }

    public override void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, int sourceID)
    {
    }

    public override void UnLoadBank(AssetReference bank)
    {
    }

    public override void UnLoadBanks(List<AssetReference> banks)
    {
    }

    /// <summary>
    /// Needed because the base declares it abstract; none of the public PlaySFX overloads here
    /// calls it.
    /// </summary>
    protected override void PlaySFX(HashString categoryID, string eventID, EntityRef entity, int sourceID, Vector3? position = null, float delay = 0, bool followEntity = false, int priority = 0, bool fromGameplay = false)
    {
    }
}
