public enum InputContext
{
    Gameplay,
    UI,
    UIAndGameplay
}
