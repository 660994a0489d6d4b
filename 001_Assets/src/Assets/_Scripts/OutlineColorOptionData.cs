using System;
using UnityEngine.Localization;

[Serializable]
public class OutlineColorOptionData
{
    public LocalizedString OptionName;
    public OutlineColor OptionNum;
}
