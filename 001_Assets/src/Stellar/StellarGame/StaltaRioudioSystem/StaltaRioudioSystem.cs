using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// The game's audio: sound effects by category and source, music, bus volumes and banks, played through the audio
/// tool beside it (FMOD).
/// </summary>
public class StaltaRioudioSystem : StellarMonoBehaviour
{
    public delegate void OnBankLoaded(string identifier);
    public delegate void OnBankListLoaded();

    #region EVENT LISTENERS

    public static OnBankLoaded BankLoaded;
    public static OnBankListLoaded BankListLoaded;

    #endregion

    public AudioTool AudioTool;

    public void Initialize()
    {
        AudioTool.Initialize();
    }

    #region SFX

    public void PlaySFX(HashString categoryID, string eventID, int sourceID = 0, float delay = 0, int priority = 0, bool fromGameplay = false)
    {
        AudioTool.PlaySFX(categoryID, eventID, sourceID, delay, priority, fromGameplay);
    }

    public void PlaySFX(HashString categoryID, string eventID, EntityRef entity, Vector3? position = null, float delay = 0, int priority = 0, bool followEntity = false)
    {
        AudioTool.PlaySFX(categoryID, eventID, entity, position, delay, followEntity, priority);
    }

    public void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, int sourceID = 0)
    {
        AudioTool.StopSFX(categoryID, stopMode, eventID, sourceID);
    }

    public void StopSFX(HashString categoryID, AudioContextStopMode stopMode, string eventID, EntityRef entity)
    {
        AudioTool.StopSFX(categoryID, stopMode, eventID, entity);
    }

    public void StopAllSFXFromSource(HashString categoryID, AudioContextStopMode stopMode = AudioContextStopMode.Default, int sourceID = 0)
    {
        AudioTool.StopAllSFXFromSource(categoryID, stopMode, sourceID);
    }

    public void StopAllSFX(AudioContextStopMode stopMode = AudioContextStopMode.All)
    {
        AudioTool.StopAllSFX(stopMode);
    }

    public void StopAllGameplaySFX()
    {
        AudioTool.StopAllSFX(AudioContextStopMode.Gameplay);
    }

    public void SetEventVolume(HashString categoryID, string eventID, EntityRef entity, float volumeMultiplier)
    {
        AudioTool.SetEventVolume(categoryID, eventID, entity, volumeMultiplier);
    }

    public void SetInstanceVolume(HashString categoryID, EntityRef entity, float volumeMultiplier)
    {
        AudioTool.SetInstanceVolume(categoryID, entity, volumeMultiplier);
    }

    public bool EventExist(string eventID)
    {
        return AudioTool.EventExist(eventID);
    }

    #endregion

    #region Music

    public void PlayMusic(string eventID, bool stopAllMusic = false)
    {
        AudioTool.PlayMusic(eventID, stopAllMusic);
    }

    public void StopMusic(string eventID)
    {
        AudioTool.StopMusic(eventID);
    }

    public void StopAllMusic()
    {
        AudioTool.StopAllMusic();
    }

    #endregion

    #region Buses

    public void SetBusVolume(string busName, float volume)
    {
        AudioTool.SetBusVolume(busName, volume);
    }

    public float GetBusVolume(string busName)
    {
        return AudioTool.GetBusVolume(busName);
    }

    #endregion

    #region Banks

    /// <summary>
    /// Loads a bank; BankLoaded is raised with the identifier once it is loaded.
    /// </summary>
    public void LoadBank(AssetReference bank, string identifier)
    {
        AudioTool.LoadBank(bank, identifier);
    }

    /// <summary>
    /// Loads banks; BankListLoaded is raised once all are loaded.
    /// </summary>
    public void LoadBanks(List<AssetReference> banks)
    {
        AudioTool.LoadBanks(banks);
    }

    public void UnLoadBank(AssetReference bank)
    {
        AudioTool.UnLoadBank(bank);
    }

    public void UnLoadBanks(List<AssetReference> banks)
    {
        AudioTool.UnLoadBanks(banks);
    }

    #endregion
}
