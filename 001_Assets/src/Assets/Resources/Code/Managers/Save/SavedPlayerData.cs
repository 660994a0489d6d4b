using System;

/// <summary>
/// A player met online, kept in the save (recent and blocked players).
/// </summary>
[Serializable]
public struct SavedPlayerData
{
    public string ID;
    public string PlayerName;
    public GamePlatform Platform;
    public PlayerCustomization PlayerCustomization;
    public bool IsLocalPlayer;
}
