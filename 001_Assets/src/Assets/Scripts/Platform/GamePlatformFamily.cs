public enum GamePlatformFamily
{
    PC,
    Xbox,
    PlayStation,
    Nintendo
}
