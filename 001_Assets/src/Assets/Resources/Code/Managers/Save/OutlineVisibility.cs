public enum OutlineVisibility
{
    EnhanceMyVisibility,
    OnlyMe
}
