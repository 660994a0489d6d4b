// Kind of gameplay a stage is built for.
public enum StageType
{
    Regular
}
