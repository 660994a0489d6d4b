using System;
using System.Collections.Generic;
using Quantum;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

/// <summary>One picture of a campaign cutscene, with its dialogues, sounds and the transition to the next panel.</summary>
[Serializable]
public class Panel
{
    public AssetReference SpriteReference;
    public Transition Transition;
    public float FadeSpeed;

    public HashString MusicEventID;
    public bool StopPreviousMusicEvent;
    public HashString PanelSFX;

    public List<CutsceneDialogue> CutsceneDialogues;

    public bool hasScreenText;
    public LocalizedString ScreenText;
    public float ScreenTextDuration;
}
