using System;

/// <summary>
/// Results of the platform systems (save, online, lobbies, invitations, sign-in), which answer asynchronously.
/// </summary>
public static class StellarPlatformEvents
{
    #region Save

    public static Action SaveSystemReady;
    public static Action<string, bool> SaveDataExist;
    public static Action<bool> SaveDataSaved;
    public static Action<string> LoadedDataResult;

    #endregion

    #region Online

    public static Action<bool, string> OnlineConnectionResult;
    public static Action<bool, string> AuthenticationBrainCloudResult;
    /// <summary>Platform lobby created: success, and the platform lobby id.</summary>
    public static Action<bool, string> LobbyCreationResult;
    public static Action<bool> LobbyJoinResult;
    public static Action LobbyLeft;
    public static Action InvitationReceived;
    public static Action PlayerSignOut;

    #endregion

    #region UI

    public static Action<string> VirtualKeyboardResult;

    #endregion
}
