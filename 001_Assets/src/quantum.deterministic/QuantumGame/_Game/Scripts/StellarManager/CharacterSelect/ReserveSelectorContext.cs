// Why a selector was reserved: plainly, by a highlight on it, or by moving onto it from a neighbouring selector.
public enum ReserveSelectorContext
{
    None,
    Highlight,
    ComingFromLeftSelector,
    ComingFromRightSelector
}
