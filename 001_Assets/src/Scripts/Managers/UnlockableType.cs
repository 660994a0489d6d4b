public enum UnlockableType
{
    Skins,
    Background,
    Icon,
    Title,
    Trail,
    CatchPhrase
}
