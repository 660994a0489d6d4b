// Footer background sizes; each name is also the trigger of the background's animator.
public enum ScreenFooterBackgroundState
{
    Show,
    Hide,
    ToMedium,
    ToLarge
}
