// How a cutscene panel gives way to the next one.
public enum Transition
{
    FadeInto,
    FadeBlack,
    FadeBlackInto,
    SwipeLeft
}
