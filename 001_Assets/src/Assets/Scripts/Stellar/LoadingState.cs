public enum LoadingState
{
    None,
    LoadingMainMenu,
    LoadingScreenScene,
    LoadingMatch,
    Connecting,
    Disconnection
}
