public struct ChapterStatus
{
    public bool Locked;
    public bool Completed;
}
