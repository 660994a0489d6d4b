using System;
using UnityEngine;

[Serializable]
public class GameEntityRenderer
{
    public Renderer Target;
}
