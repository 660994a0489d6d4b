using System;
using Quantum;
using UnityEngine;

[Serializable]
public class EmoteGraphicsData
{
    public HashString EmoteID;
    public Sprite SpriteSheet;
    public Vector2 PositionOffset;
    public Vector2 Size = new Vector2(100f, 100f);
}
