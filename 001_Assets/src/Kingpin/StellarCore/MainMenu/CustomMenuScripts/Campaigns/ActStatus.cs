using System.Collections.Generic;

public struct ActStatus
{
    public bool Locked;
    public bool Completed;
    public List<ChapterStatus> ChapterInfo;
}
