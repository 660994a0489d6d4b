using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[System.Serializable]
public struct CatchPhraseData
{
    public HashString ID;
    public LocalizedString PhraseString;
    public Sprite MiniaturePreview;
}
