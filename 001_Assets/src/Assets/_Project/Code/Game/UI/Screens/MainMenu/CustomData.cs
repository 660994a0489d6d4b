using UnityEngine;

/// <summary>
/// The game's links that the menus open.
/// </summary>
public class CustomData : ScriptableObject
{
    public string DiscordLink;
    public string SteamWishlistLink;
}
