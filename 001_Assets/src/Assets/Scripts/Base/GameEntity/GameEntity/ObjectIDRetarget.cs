/// <summary>
/// Names a rig's object under another name (an animation made for one rig drives the object of another)
/// </summary>
[System.Serializable]
public class ObjectIDRetarget
{
    public string OriginalObjectName;
    public string TargetObjectName;
}
