/*
 * Loads the audio banks a match needs and passes sound events from the simulation to the audio
 * system. LoadMatchBanks queues the base character bank, the base stage bank, one bank per
 * distinct character and the stage bank through PreloadBank. PreloadBank records each accepted
 * bank and its ID and starts the load. AudioBankLoaded removes IDs as load notifications arrive
 * and raises MatchBanksLoaded once none are pending, then unsubscribes itself. If nothing was
 * queued, the event is raised right away. Initialize must run before the SFX handlers receive
 * events, and UnloadMatchBanks releases the banks recorded by the last load.
 */
using Photon.Deterministic;
using Quantum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class AudioMatchEvents : SRMonoBehaviour
{
    public delegate void OnMatchBanksLoaded();
    /// <summary>
    /// Raised once per LoadMatchBanks call, either when the last queued bank reports loaded or
    /// immediately when no bank was queued; static so listeners need no instance.
    /// </summary>
    public static OnMatchBanksLoaded MatchBanksLoaded;

    public static readonly HashString GeneralCategoryID = new HashString("General");
    /// <summary>
    /// Every bank reference queued by the last LoadMatchBanks; it is kept after loading finishes so
    /// UnloadMatchBanks knows what to release.
    /// </summary>
    private List<AssetReference> matchBanks = new List<AssetReference>();
    /// <summary>
    /// IDs of queued banks whose load notification has not arrived yet; it shrinks in
    /// AudioBankLoaded.
    /// </summary>
    private List<string> banksLoading = new List<string>(); 
    /// <summary>
    /// Becomes true once any bank is queued, which lets LoadMatchBanks detect the case where there
    /// is nothing to wait for.
    /// </summary>
    private bool loadingBank = false;

    /// <summary>
    /// Half-width of the horizontal band around the camera that positioned sounds are clamped into;
    /// with the camera at x=10, sounds stay between 2 and 18.
    /// </summary>
    private const float cameraXRange = 8f;

    public void Initialize()
    {
        //Subscribe to events
        QuantumEvent.Subscribe<EventPlaySFX>(this, PlaySFX);
        QuantumEvent.Subscribe<EventStopSFX>(this, StopSFX);
        QuantumEvent.Subscribe<EventSetInstanceVolume>(this, SetInstanceVolume);
        QuantumEvent.Subscribe<EventSetEventVolume>(this, SetEventVolume);
    }

    #region Preload banks

    public void LoadMatchBanks(List<CharacterToPreload> matchCharacters)
    {
        // Resets state so a repeated call starts fresh, and subscribes before any load starts so a
        // notification raised while LoadBank is still running is still counted.
        matchBanks.Clear();
        banksLoading.Clear();
        loadingBank = false;
        StaltaRioudioSystem.BankLoaded += AudioBankLoaded;

        //Load Base Character Bank
        PreloadBank(audioManager.AudioData.BaseCharacterAudioBank, "BaseCharacter");

        //Load Base Stage Bank
        PreloadBank(audioManager.AudioData.BaseStageAudioBank, "BaseStage");

        //Load Character Banks
        List<int> charactersWithBanks = new List<int>();
        //Make a list with all characters with banks in the match first
        foreach (var characterToPreload in matchCharacters)
        {
            // Removes duplicate IDs, so two players on the same character cause a single bank
            // load.
            if (!charactersWithBanks.Contains(characterToPreload.CharacterID))
            {
                CustomLog.Print($"Add bank to load for Character: {CharacterID.GetValue(characterToPreload.CharacterID)}", "loading");
                charactersWithBanks.Add(characterToPreload.CharacterID);
            }
        }
        //Load Banks of all the characters of the previous list
        foreach (var characterID in charactersWithBanks)
        {
            CharacterDetails characterData = stellarData.CharactersDetails.GetCharacterDetails(characterID); ;

            // Characters without details or without a bank are skipped and add nothing to the
            // pending list.
            if (characterData == null) continue;
            if (characterData.AudioBank == null || characterData.AudioBank == null) continue;

            PreloadBank(characterData.AudioBank, CharacterID.GetValue(characterID));
        }

        //Load Stage Banks
        var stageID = dataManager.StellarSystem.MatchData.StageID;
        StageData stageData = stellarData.StagesData.GetStageData(stageID);
        if (stageData != null)
        {
            // Only a stage bank with a valid runtime key is queued; its ID is the stage's ID
            // string.
            if (stageData.AudioBank.RuntimeKeyIsValid())
            {
                string bankID = stageData.StageID.Value;
                PreloadBank(stageData.AudioBank, bankID);
            }
        }

        // No bank was queued, so AudioBankLoaded will never finish the wait; listeners are
        // notified here instead.
        if (loadingBank == false)
        {
            CustomLog.Print($"No FMOD banks to preload", "loading");
            StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
            MatchBanksLoaded?.Invoke();
        }
    }

    private void PreloadBank(AssetReference AudioBank, string bankID)
    {
        // Null references and invalid keys are ignored without touching any state, so they never
        // count as pending.
        if (AudioBank == null || AudioBank.RuntimeKeyIsValid() == false) return;

        matchBanks.Add(AudioBank);
        banksLoading.Add(bankID);
        loadingBank = true;
        audioManager.StellarSystem.LoadBank(AudioBank, bankID);
    }


    private void AudioBankLoaded(string bankID)
    {
        // Notifications for IDs not in the pending list, such as banks loaded by other callers,
        // are ignored.
        if (banksLoading.Contains(bankID))
        {
            banksLoading.Remove(bankID);

            // The last pending bank has arrived, so the handler detaches before notifying, and
            // later bank loads do not re-trigger it.
            if (banksLoading.Count == 0)
            {
                StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
                MatchBanksLoaded?.Invoke();
            }
        }
    }

    public void UnloadMatchBanks()
    {
        // Uses the list from the last LoadMatchBanks; the list is only cleared when the next load
        // starts.
        audioManager.StellarSystem.UnLoadBanks(matchBanks);
    }

    #endregion

    #region SFX

    private void PlaySFX(EventPlaySFX callback)
    {
        float delay = callback.Delay.AsFloat;
        // A zero location means the event has no position; an event placed exactly at the origin
        // also takes the else branch.
        if (callback.Location != FPVector2.Zero) //Play at Location
        {
            Vector3 unityPos = FPMathUtils.ToUnityVector3(callback.Location);
            // Clamps the position to the camera band before playback.
            unityPos = AdjustSoundCameraPosition(unityPos);
            staltaRioudioSystem.PlaySFX(GeneralCategoryID, callback.EventID, callback.EntityRef, unityPos, delay, 0, callback.UpdateSoundPosition);
        }
        else
        {
            staltaRioudioSystem.PlaySFX(GeneralCategoryID, callback.EventID, callback.EntityRef, Vector3.zero, delay, 0, callback.UpdateSoundPosition);
        }
    }
    public void SetEventVolume(EventSetEventVolume callback)
    {
        float newVolume = callback.VolumeMultiplier.AsFloat;
        staltaRioudioSystem.SetEventVolume(GeneralCategoryID, callback.EventID, callback.EntityRef, newVolume);
    }
    public void SetInstanceVolume(EventSetInstanceVolume callback)
    {
        float newVolume = callback.VolumeMultiplier.AsFloat;
        staltaRioudioSystem.SetInstanceVolume(GeneralCategoryID, callback.GameEntity, newVolume);
    }
    private void StopSFX(EventStopSFX callback)
    {
        audioManager.StellarSystem.StopSFX(GeneralCategoryID, AudioContextStopMode.Default, callback.EventID, callback.EntityRef);
    }

    /// <summary>
    /// Moves the sound to the camera's depth and clamps x to the camera x ±8, leaving y unchanged;
    /// with the camera at x=10, a sound at x=25 plays at x=18.
    /// </summary>
    private Vector3 AdjustSoundCameraPosition(Vector3 position)
    {
        Vector3 cameraPosition = stellarCameraSystem.GetCameraPosition();

        position.z = cameraPosition.z;

        if (position.x > (cameraPosition.x + cameraXRange)) position.x = (cameraPosition.x + cameraXRange);

        if (position.x < (cameraPosition.x - cameraXRange)) position.x = (cameraPosition.x - cameraXRange);

        return position;
    }
    #endregion
}
