public enum TintCategories
{
    Entity,
    Status,
    Gameplay,
    Overall
}
