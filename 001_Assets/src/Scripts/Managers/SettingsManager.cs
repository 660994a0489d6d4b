/*
 * Pushes values from the save data into the engine and platform: bus volumes, language, PC display
 * options and input profiles. SaveManager calls ApplySavedSettings once save data is loaded, and
 * the method sets SavesInitialized at its end. If the audio manager isn't ready, UpdateVolumes
 * subscribes to its initialized event and runs again from there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The SettingsManager class. This file will take care of saving and loading all the settings
/// that are external to Unity (any other setting should be managed in the SettingsManager Prefab)
/// </summary>
public class SettingsManager : SRMonoBehaviour
{
    public bool SavesInitialized { get; set; } = false; //tells whether the values were loaded or not
    public string CurrentLanguage { get; set; }
    public StellarSettingsSystem StellarSystem
    {
        get
        {
            return StellarManager.Instance.SettingsSystem;
        }
    }

    public void ApplySavedSettings()
    {
        UpdateVolumes();

        // With ForceEnglishLanguage set, the language is left alone. A saved "default" only reads
        // the system language code; any other saved value is applied.
        if(!stellarData.ForceEnglishLanguage)
        {
            if (saveManager.Data.Language == "default")
            {
                CurrentLanguage = StellarSystem.GetCurrentLanguageCode();
            }
            else
            {
                CurrentLanguage = saveManager.Data.Language;
                StellarSystem.SetLanguage(saveManager.Data.Language);
            }
        }

        if(stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
        {
            FullScreenMode savedFullScreen = saveManager.Data.FullScreenMode;
            int savedWidth = saveManager.Data.ResolutionWidth;
            int savedHeight = saveManager.Data.ResolutionHeight;

            // A saved width of 0 means no resolution was chosen yet. The current resolution is
            // applied and stored in the data, which reaches disk on the next Save.
            if(savedWidth == 0)
            {
                Resolution current = StellarSystem.GetCurrentResolution();
                StellarSystem.ChangeResolution(current.width, current.height, savedFullScreen);
                saveManager.Data.ResolutionWidth = current.width;
                saveManager.Data.ResolutionHeight = current.height;
            }
            else
            {
                StellarSystem.ChangeResolution(savedWidth, savedHeight, savedFullScreen);
            }

            StellarSystem.SetVsync(saveManager.Data.VSync);
            StellarSystem.SetFrameLimit(-1);
            StellarSystem.SetQualityLevel(saveManager.Data.QualityLevel);
            StellarSystem.SetAntialiasing(saveManager.Data.AntiAliasing);
        }

        // The saved input profiles replace the current ones, and the saved default profile is
        // assigned to player 1.
        stellarInputSystem.Profiles = saveManager.Data.Profiles;
        stellarInputSystem.AssignInputProfile(saveManager.Data.DefaultProfile,stellarDataSystem.Player1Index);
        SavesInitialized = true; //the values are considered loaded from now on
    }

    public void UpdateVolumes()
    {
        // When audio isn't ready, the handler below detaches itself and calls this method again
        // once it is.
        if (!audioManager.Initialized)
        {
            AudioManager.AudioManagerInitialized += AudioManagerInitialized;
            return;
        }

        audioManager.StellarSystem.SetBusVolume(AudioManager.MasterBus, saveManager.Data.MasterVolume);
        audioManager.StellarSystem.SetBusVolume("Music", saveManager.Data.MusicVolume);
        audioManager.StellarSystem.SetBusVolume("AMB", saveManager.Data.AmbientVolume);
        audioManager.StellarSystem.SetBusVolume("Dialogue", saveManager.Data.VOVolume);
        audioManager.StellarSystem.SetBusVolume("Sound Effects", saveManager.Data.SoundsVolume);
    }

    private void AudioManagerInitialized()
    {
        AudioManager.AudioManagerInitialized -= AudioManagerInitialized;
        UpdateVolumes();
    }
}
