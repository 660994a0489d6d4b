using System;
using UnityEngine.Localization;

[Serializable]
public class LanguageData
{
    public LocalizedString LanguageName;
    public string LanguageCode;
}
