// The main menu header's tabs, in their order on the header.
public enum MainMenuHubOptions
{
    Play,
    LocalMatch,
    Practice,
    Extras,
    Settings
}
