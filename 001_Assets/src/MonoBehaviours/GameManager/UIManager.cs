using System;
using Photon.Realtime;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// The GameManager's way to the UI: the main menu and match HUD of the scene, the popups, loading screens and windows
/// that live with the GameManager, and the UI data.
/// </summary>
public class UIManager : SRMonoBehaviour
{
    public delegate void OnDeviceDisconnected();
    public OnDeviceDisconnected DeviceDisconnected;

    [Header("UI")]
    public PopupManager PopupManager;
    public LoadingUIManager LoadingUIManager;
    public FPSDebugger FPSDebugger;
    public ReportWindow ReportWindow;
    public OnlineAuthenticate OnlineAuthenticate;
    public RewardUnlockedPopup RewardUnlockedPopup;
    public ChatBoxManager ChatBoxManager;

    [Header("Data")]
    public MainMenuData MainMenuData;
    public PlayerCustomizationData PlayerCustomizationData;
    public AdvancedTutorialUIData AdvancedTutorialsUIData;
    public RanksUIData RanksUIData;
    public ItemsUIData ItemsUIData;
    public BossesUIData BossesUIData;
    public InputLocalizationData InputLocalizationData;
    public CustomData CustomData;
    public LocalizedString PlayerTagString;

    public MainMenu MainMenu { get; set; }
    public SpeedRunnersMatchHUD MatchHUD { get; set; }

    private const string PlayerTagPrefix = "PlayerTag";

    public void Initialize()
    {
        StellarInputSystem.InputDeviceDisconnected += InputDeviceDisconnected;
    }

    private void OnDestroy()
    {
        StellarInputSystem.InputDeviceDisconnected -= InputDeviceDisconnected;
    }

    private void InputDeviceDisconnected(int inputDeviceIndex)
    {
        if (stellarPlatformSystem.ControllerDisconnectAlert)
        {
            DeviceDisconnected?.Invoke();
        }
    }

    public void GoToMainMenu(bool closeSimulation = false)
    {
        sceneLoader.LoadScreenScene("MainMenu", closeSimulation);
    }

    #region Texts

    /// <summary>
    /// Minutes and seconds: 1:05
    /// </summary>
    public string SecondsToTimeShortFormat(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(Mathf.Max(0, seconds));
        return (int)time.TotalMinutes + ":" + time.Seconds.ToString("00");
    }

    /// <summary>
    /// Minutes, seconds and hundredths: 01:05.42
    /// </summary>
    public string SecondsToTimeFullFormat(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(Mathf.Max(0, seconds));
        return ((int)time.TotalMinutes).ToString("00") + ":" + time.Seconds.ToString("00") + "." + (time.Milliseconds / 10).ToString("00");
    }

    /// <summary>
    /// The nickname to show: the player tags that the game gives nameless local players ("PlayerTag2") become
    /// the localized player tag and number.
    /// </summary>
    public string GetFinalNickname(string nickname)
    {
        if (nickname != null && nickname.StartsWith(PlayerTagPrefix))
        {
            return PlayerTagString.GetLocalizedString() + " " + nickname.Substring(PlayerTagPrefix.Length);
        }

        return nickname;
    }

    public string GetCharacterNickname(StellarCharacterData characterData)
    {
        return GetFinalNickname((string)characterData.StellarCharacter.Nickname);
    }

    public string GetCharacterNickname(EntityRef characterEntity)
    {
        return GetCharacterNickname(stellarSimulationSystem.GetCharacter(characterEntity));
    }

    /// <summary>
    /// The badge customization of an online player's character; local players and CPUs have none to show.
    /// </summary>
    public bool TryGetPlayerCustomization(StellarCharacterData characterData, out PlayerCustomization customization)
    {
        customization = default;

        if (!stellarOnlineSystem.OnlineActive)
        {
            return false;
        }

        string nickname = (string)characterData.StellarCharacter.Nickname;
        foreach (Player player in stellarOnlineSystem.GetPlayersList())
        {
            if (player.NickName == nickname)
            {
                customization = onlineManager.Properties.GetPlayerCustomization(player);
                return true;
            }
        }

        return false;
    }

    #endregion
}
