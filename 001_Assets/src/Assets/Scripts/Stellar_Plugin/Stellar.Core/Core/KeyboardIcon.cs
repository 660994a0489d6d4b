using System;
using UnityEngine;
using UnityEngine.InputSystem;

[Serializable]
public struct KeyboardIcon
{
    public Key Key;
    // One sprite a style
    public Sprite[] Styles;
}
