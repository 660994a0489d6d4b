// Prints what the settings jobs change, as "[settings] …" lines when it changed (at most twice a second, so a slider
// held down prints a few steps): the settings panel shown, the music volume of the audio system's bus, the quality
// level, the saved input profiles with their gameplay keys, and the gameplay keys player 1's keyboard uses.
// It lives in the GameManager prefab, so a start shows what it applied from the save data. While a Quantum game runs,
// it also prints player 1's Quantum Input whenever it changes, as "[input] player 1: <flags>, stick (x, y)".
using System.Linq;
using UnityEngine;

namespace Player.Settings
{
    public static class SettingsLogContents
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root => root.AddComponent<SettingsLog>());
        }
    }

    public class SettingsLog : MonoBehaviour
    {
        private string shown;
        private float nextLog;
        private string input;

        private void LateUpdate()
        {
            LogInput();
            GameManager gameManager = GameManager.Instance;
            if (gameManager == null || !gameManager.Initialized || !gameManager.AudioManager.Initialized || gameManager.SaveManager.Data == null)
            {
                return;
            }
            SettingsMenuWorld settings = gameManager.UIManager.MainMenu != null ? gameManager.UIManager.MainMenu.GetComponentInChildren<SettingsMenuWorld>() : null;
            SettingsSubPanel panel = settings != null ? settings.SettingsPanelManager.SubPanels.FirstOrDefault(p => p.gameObject.activeSelf) : null;
            string now = (panel != null ? "panel " + panel.ID + ", " : "") + "music volume " + gameManager.AudioManager.StellarSystem.GetBusVolume("Music").ToString("0.00")
                + ", quality " + QualitySettings.GetQualityLevel() + ", input profiles [" + string.Join("; ", gameManager.SaveManager.Data.Profiles.Select(p => p.ProfileName + ": "
                + Keys(p.KeyboardInputMapping))) + "]";
            if (StellarManager.Instance.InputSystem.GetPlayerInputDevice(0) is StellarPCKeyboard keyboard)
            {
                now += ", player 1 keys " + Keys(keyboard.CurrentInputMapping);
            }
            if (now != shown && Time.unscaledTime >= nextLog)
            {
                shown = now;
                nextLog = Time.unscaledTime + 0.5f;
                Debug.Log("[settings] " + now);
            }
        }

        private void LogInput()
        {
            if (Quantum.QuantumRunner.Default == null || !Quantum.QuantumRunner.Default.IsRunning)
            {
                return;
            }
            Quantum.Input now = QuantumInput.Of(Quantum.QuantumRunner.Default.Game.Frames.Verified, 0);
            string text = now.InputFlag + ", stick (" + now.LeftStickX + ", " + now.LeftStickY + ")";
            if (text != input)
            {
                input = text;
                Debug.Log("[input] player 1: " + text);
            }
        }

        private static string Keys(KeyboardInputMapping mapping) => string.Join(" ", mapping.GameplayInputs.Select(i => i.GameplayKey + "=" + i.Key));
    }
}
