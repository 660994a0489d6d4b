public enum SettingsSubPanelID
{
    Hub,
    Audio,
    Graphics,
    Game,
    Online
}
