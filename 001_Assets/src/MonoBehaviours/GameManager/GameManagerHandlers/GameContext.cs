public enum GameContext
{
    None,
    MainMenu,
    Loading,
    LocalRace,
    OnlineRace,
    WinnerScreen,
    LevelUpScreen
}
