using UnityEngine;

/// <summary>
/// Base of the platform systems (PC, Steam, consoles). The platform prefab holds one of them with the platform's
/// online, save and DLC systems beside it.
/// </summary>
public class StellarPlatformSystem : StellarMonoBehaviour
{
    public GamePlatform Platform;
    public VirtualKeyboardMode VirtualKeyboard;
    public InputDeviceType DefaultInputDeviceType = InputDeviceType.Keyboard;

    public StellarPlatformOnlineSystem OnlineSystem { get; private set; }
    public StellarPlatformSaveSystem SaveSystem { get; private set; }
    public StellarPlatformDLCSystem DLCSystem { get; private set; }

    public GamePlatformFamily PlatformFamily => GetGamePlatformFamily(Platform);
    public bool Initialized { get; private set; }
    public bool ControllerDisconnectAlert { get; set; }
    public string InvitationLobbyID { get; set; }

    public virtual void InitializePlatform()
    {
        OnlineSystem = GetComponent<StellarPlatformOnlineSystem>();
        SaveSystem = GetComponent<StellarPlatformSaveSystem>();
        DLCSystem = GetComponent<StellarPlatformDLCSystem>();
    }

    protected void NotifySaveSystemReady()
    {
        StellarPlatformEvents.SaveSystemReady?.Invoke();
    }

    protected void NotifyPlatformInitialized()
    {
        Initialized = true;
        StellarManager.Instance.PlatformInitialized();
    }

    public virtual string GetUsername()
    {
        return "Player";
    }

    public virtual string GetPlatformUserID()
    {
        return GetUsername();
    }

    public virtual string GetPersistentDataPath()
    {
        return Application.persistentDataPath;
    }

    public GamePlatformFamily GetGamePlatformFamily(GamePlatform platform)
    {
        switch (platform)
        {
            case GamePlatform.XboxOne:
            case GamePlatform.XboxSeries:
                return GamePlatformFamily.Xbox;
            case GamePlatform.PS4:
            case GamePlatform.PS5:
                return GamePlatformFamily.PlayStation;
            case GamePlatform.Switch:
            case GamePlatform.Switch2:
                return GamePlatformFamily.Nintendo;
            default:
                return GamePlatformFamily.PC;
        }
    }

    /// <summary>
    /// Platforms without an on-screen keyboard give the text back unchanged.
    /// </summary>
    public virtual void OpenVirtualKeyboard(string text, int characterLimit, bool withActivation = false)
    {
        StellarPlatformEvents.VirtualKeyboardResult?.Invoke(text);
    }

    /// <summary>
    /// Platforms without their own achievements keep them only in the save data (AchievementsManager).
    /// </summary>
    public virtual void UnlockAchievement(string achievementID, int achievementNumber)
    {
    }

    public virtual void OpenPlatformUserInfo(string platformUserID)
    {
        Debug.Log("No platform profile page to open for user " + platformUserID);
    }
}
