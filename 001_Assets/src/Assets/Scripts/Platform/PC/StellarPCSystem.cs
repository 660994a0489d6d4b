/*
 * Platform system for plain PC. It starts input and saving, and takes the user name and user ID
 * from the operating system account.
 */
using UnityEngine;

public class StellarPCSystem : StellarPlatformSystem
{
    public StellarPCInputSystem InputSystem;

    /// <summary>
    /// Input is set up before the save system is reported ready. The input system reads Initialized
    /// from this object in its Update.
    /// </summary>
    public override void InitializePlatform()
    {
        base.InitializePlatform();

        ControllerDisconnectAlert = true;

        InputSystem.Init(this);

        NotifySaveSystemReady();
    }

    public override string GetUsername()
    {
        return System.Environment.UserName;
    }

    public override string GetPlatformUserID()
    {
        return GetUsername();
    }

    public virtual bool IsSteamDeck()
    {
        return false;
    }

    /// <summary>
    /// Swaps the current platform object for a fresh Windows one. It initializes each
    /// StellarPCSystem component on the new object, except this one, then reports the platform as
    /// initialized and removes this component.
    /// </summary>
    public void SetDefautPCManager()
    {
        Destroy(StellarManager.Instance.PlatformSystem.gameObject);
        StellarManager.Instance.PlatformSystem = Instantiate(stellarData.GetPlatformSystem(GamePlatform.Windows), StellarManager.Instance.transform);

        StellarPCSystem[] pcSystems = StellarManager.Instance.PlatformSystem.GetComponents<StellarPCSystem>();

        foreach (var pcSystem in  pcSystems)
        {
            if(pcSystem != this)
            {
                pcSystem.InitializePlatform();
            }
        }

        NotifyPlatformInitialized();

        Destroy(this);
    }

    public override string GetPersistentDataPath()
    {
        // Underscores are removed from the path, for example "Studio/My_Game" becomes
        // "Studio/MyGame".
        return Application.persistentDataPath.Replace("_", "");
    }
}
