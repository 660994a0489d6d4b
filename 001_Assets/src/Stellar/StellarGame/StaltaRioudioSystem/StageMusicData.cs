using System;

[Serializable]
public class StageMusicData
{
    public string ID;
    public string FMODEventIDPart1;
    public string FMODEventIDPart2;
    public float IntroAnimationDuration = 3f;
}
