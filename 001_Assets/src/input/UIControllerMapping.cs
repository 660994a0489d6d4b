using System;

[Serializable]
public struct UIControllerMapping
{
    public UIKey UIKey;
    public ControllerKey ControllerKey;
}
