public enum PauseSubMenuID
{
    None,
    Settings,
    GameAdjustments,
    PlayerList,
    RestartRaceWarning,
    LeaveRaceWarning
}
