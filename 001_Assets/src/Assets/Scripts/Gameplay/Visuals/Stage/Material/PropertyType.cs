public enum PropertyType
{
    Color,
    Float,
    Vector
}
