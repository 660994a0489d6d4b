using System;
using UnityEngine;

[Serializable]
public class MatchmakingModeImage
{
    public MatchmakingMode MatchmakingMode;
    public Sprite Sprite;
}
