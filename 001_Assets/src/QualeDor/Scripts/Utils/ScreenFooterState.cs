// What the footer shows: nothing, the button prompts added to it, a loading label, or it is hidden.
public enum ScreenFooterState
{
    None,
    ButtonIcons,
    LoadingLabel,
    Hidden
}
