using System;
using UnityEngine.Localization;

[Serializable]
public class OutlineOnlineOptionData
{
    public LocalizedString OptionName;
    public OutlineVisibility OptionNum;
}
