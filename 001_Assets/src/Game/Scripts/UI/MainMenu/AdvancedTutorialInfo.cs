using System;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[Serializable]
public class AdvancedTutorialInfo
{
	public HashString GameModeID;
	public string StageLayoutID;
	public LocalizedString NameString;
	public LocalizedString DescriptionString;
	public Sprite IconSprite;
	public Sprite PreviewSprite;
}
