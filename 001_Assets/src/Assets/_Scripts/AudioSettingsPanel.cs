/*
 * Mirrors five audio bus volumes in sliders and saves any changes. Show reads each bus's current
 * volume into its slider. The slider change handlers write the new value to both the bus and the
 * save data, then raise a dirty flag. Update watches that flag: when opened from the pause menu it
 * saves on the next frame, otherwise it starts one delayed coroutine so a burst of slider moves
 * ends in a single save.
 */
using System.Collections;
using UnityEngine;

public class AudioSettingsPanel : SettingsSubPanel
{
    public StellarSliderOption MasterVolumeSlider;
    public StellarSliderOption MusicVolumeSlider;
    public StellarSliderOption AmbientVolumeSlider;
    public StellarSliderOption SFXVolumeSlider;
    public StellarSliderOption VOVolumeSlider;

    public bool fromPauseMenu;

    /// <summary>
    /// Set by any change handler and cleared only after a save; while it stays true, Update keeps
    /// performing or scheduling a save.
    /// </summary>
    private bool audioChanged;
    /// <summary>
    /// Non-null while a delayed save is pending; Update starts a new one only when this is null, so
    /// further changes during the wait add no extra saves.
    /// </summary>
    private Coroutine saveCoroutine;
    private const float saveDelay = 1.5f;

    public override void Show()
    {
        base.Show();

        if (uiManager.MainMenu != null)
        {
            uiManager.MainMenu.Footer.SetBackAction(true);
        }

        // Each slider reads from the same bus name its change handler writes to; if the two drift
        // apart, the slider shows one bus and edits another.
        float masterVol = staltaRioudioSystem.GetBusVolume("");
        MasterVolumeSlider.SetValue(masterVol);

        float musicVol = staltaRioudioSystem.GetBusVolume("Music");
        MusicVolumeSlider.SetValue(musicVol);

        float ambVol = staltaRioudioSystem.GetBusVolume("AMB");
        AmbientVolumeSlider.SetValue(ambVol);

        float sfxVol = staltaRioudioSystem.GetBusVolume("Sound Effects");
        SFXVolumeSlider.SetValue(sfxVol);

        float voVol = staltaRioudioSystem.GetBusVolume("Dialogue");
        VOVolumeSlider.SetValue(voVol);
    }

    protected override void Update()
    {
        base.Update();

        // From the pause menu the save runs on this frame instead of after the delay, and the flag
        // is cleared so it does not repeat on the next frame.
        if (audioChanged && fromPauseMenu)
        {
            saveManager.Save();
            audioChanged = false;
            saveCoroutine = null;
            return;
        }

        if (audioChanged && saveCoroutine == null)
        {
            saveCoroutine = StartCoroutine(SaveSettingsWithDelay());
        }
    }

    /// <summary>
    /// Waits saveDelay seconds, then saves and resets both the flag and the coroutine reference, so
    /// a later change schedules a fresh save. Changes made during the wait are already in the save
    /// data before Save is called.
    /// </summary>
    private IEnumerator SaveSettingsWithDelay()
    {
        yield return new WaitForSeconds(saveDelay);

        saveManager.Save();
        audioChanged = false;
        saveCoroutine = null;
    }

    // SETTERS

    public void MasterVolumeChanged(float value)
    {
        // Changes arriving while the panel is hidden are ignored, leaving the bus, the save data
        // and the dirty flag untouched; the other four handlers use the same guard.
        if (!visible) { return; }

        staltaRioudioSystem.SetBusVolume("", value);
        saveManager.Data.MasterVolume = value;
        audioChanged = true;
    }

    public void MusicVolumeChanged(float value)
    {
        if (!visible) { return; }

        staltaRioudioSystem.SetBusVolume("Music", value);
        saveManager.Data.MusicVolume = value;
        audioChanged = true;
    }

    public void AmbientVolumeChanged(float value)
    {
        if (!visible) { return; }

        staltaRioudioSystem.SetBusVolume("AMB", value);
        saveManager.Data.AmbientVolume = value;
        audioChanged = true;
    }

    public void SFXVolumeChanged(float value)
    {
        if (!visible) { return; }

        staltaRioudioSystem.SetBusVolume("Sound Effects", value);
        saveManager.Data.SoundsVolume = value;
        audioChanged = true;
    }

    public void VOVolumeChanged(float value)
    {
        if (!visible) { return; }

        staltaRioudioSystem.SetBusVolume("Dialogue", value);
        saveManager.Data.VOVolume = value;
        audioChanged = true;
    }

    public void MasterVolumeStepIncrease()
    {
        if (MasterVolumeSlider == null) { return; }

        // Nudges by one hundredth and clamps to 0..1: 0.995 becomes 1 rather than 1.005, and on
        // decrease 0.005 becomes 0. A missing slider makes the step do nothing, as in the other
        // step methods.
        float val = Mathf.Clamp01(MasterVolumeSlider.Slider.value + 0.01f);
        MasterVolumeSlider.SetValue(val);
    }
    public void MasterVolumeStepDecrease()
    {
        if (MasterVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(MasterVolumeSlider.Slider.value - 0.01f);
        MasterVolumeSlider.SetValue(val);
    }
    public void MusicVolumeStepIncrease()
    {
        if (MusicVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(MusicVolumeSlider.Slider.value + 0.01f);
        MusicVolumeSlider.SetValue(val);
    }
    public void MusicVolumeStepDecrease()
    {
        if (MusicVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(MusicVolumeSlider.Slider.value - 0.01f);
        MusicVolumeSlider.SetValue(val);
    }
    public void AmbientVolumeStepIncrease()
    {
        if (AmbientVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(AmbientVolumeSlider.Slider.value + 0.01f);
        AmbientVolumeSlider.SetValue(val);
    }
    public void AmbientVolumeStepDecrease()
    {
        if (AmbientVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(AmbientVolumeSlider.Slider.value - 0.01f);
        AmbientVolumeSlider.SetValue(val);
    }
    public void SFXVolumeStepIncrease()
    {
        if (SFXVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(SFXVolumeSlider.Slider.value + 0.01f);
        SFXVolumeSlider.SetValue(val);
    }
    public void SFXVolumeStepDecrease()
    {
        if (SFXVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(SFXVolumeSlider.Slider.value - 0.01f);
        SFXVolumeSlider.SetValue(val);
    }
    public void VOVolumeStepIncrease()
    {
        if (VOVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(VOVolumeSlider.Slider.value + 0.01f);
        VOVolumeSlider.SetValue(val);
    }
    public void VOVolumeStepDecrease()
    {
        if (VOVolumeSlider == null) { return; }

        float val = Mathf.Clamp01(VOVolumeSlider.Slider.value - 0.01f);
        VOVolumeSlider.SetValue(val);
    }
}
