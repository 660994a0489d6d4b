public enum TransitionContext
{
    None,
    GameLaunch,
    LocalMatch,
    OnlineLobby,
    Tournament,
    Practice,
    AdvancedTutorial,
    Campaign,
    PlatformInvitation,
    NetworkError
}
