// How the main menu is being taken online: by the player, or by accepting a platform invitation.
public enum OnlineConnectMode
{
    None,
    PlatformInvitation
}
