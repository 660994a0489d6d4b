using System;
using UnityEngine.InputSystem;

[Serializable]
public struct UIKeyboardMapping
{
    public UIKey UIKey;
    public Key Key;
}
