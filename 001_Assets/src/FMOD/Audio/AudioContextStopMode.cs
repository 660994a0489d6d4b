namespace Quantum
{
    /// <summary>
    /// Which sounds a stop request reaches: Gameplay only those played from gameplay, Menu only the others; the rest reach all
    /// </summary>
    public enum AudioContextStopMode
    {
        Default,
        All,
        Gameplay,
        Menu,
        AllowFadeOut,
        FadeStop,
        NextReadSource
    }
}
