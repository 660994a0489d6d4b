/*
 * Shows one localized label, chosen from the current menu or online mode, on all the decorative
 * text elements and plays their show animation.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public class MainMenuStreetTexts : SRMonoBehaviour
{
	
	public Animator Animator;
	public List<TMP_Text> Texts = new List<TMP_Text>();
	
	public RectTransformAutoRebuild AutoRebuild;
	public List<ScrollingRows> ScrollingRows;

	[Header("Strings")] 
	public LocalizedString LocalVersusString;
	public LocalizedString PracticeString;
	public LocalizedString QuickString;
	public LocalizedString RankedString;
	public LocalizedString Ranked1v1String;
	public LocalizedString CustomString;
	public LocalizedString EightPlayersString;
	public LocalizedString PlaygroundString;

	/// <summary>
	/// Editor button that rebuilds the list from the TMP_Text components under this object; by
	/// default GetComponentsInChildren skips inactive children.
	/// </summary>
	[Button("Found Texts")]
	public void FoundTexts()
	{
		Texts.Clear();
		var foundTexts = GetComponentsInChildren<TMP_Text>();
		Texts.AddRange(foundTexts);
	}

	public void AssignLocalVersusTexts()
	{
		AssignText(LocalVersusString.GetLocalizedString());
	}
	
	public void AssignPracticeTexts()
	{
		AssignText(PracticeString.GetLocalizedString());
	}

	public void AssignOnlineTexts() 
	{
		// Modes without a case here leave the texts unchanged and skip the show animation.
		switch (onlineManager.GetCurrentOnlineMode())
		{
			case OnlineManager.OnlineMode.QuickplayDefault:
				AssignText(QuickString.GetLocalizedString());
				break;
			
			case OnlineManager.OnlineMode.Ranked:
				AssignText(RankedString.GetLocalizedString());
				break;
			
			case OnlineManager.OnlineMode.Ranked1v1:
				AssignText(Ranked1v1String.GetLocalizedString());
				break;
			
			case OnlineManager.OnlineMode.QuickPlay8Players:
				AssignText(EightPlayersString.GetLocalizedString());
				break;
			
			case OnlineManager.OnlineMode.Playground:
				AssignText(PlaygroundString.GetLocalizedString());
				break;
			
			case OnlineManager.OnlineMode.Custom:
				AssignText(CustomString.GetLocalizedString());
				break;
			
		}
	}

	/// <summary>
	/// Order matters: the layout is rebuilt after the texts change, then the scrolling rows are
	/// initialized again, so they work from the new text sizes before the show trigger plays.
	/// </summary>
	public void AssignText(string newText)
	{
		foreach (TMP_Text tmpText in Texts)
		{
			tmpText.text = newText;
		}
		
		AutoRebuild.Rebuild();
		
		foreach (ScrollingRows scrollingRow in ScrollingRows)
		{
			scrollingRow.Initialize();
		}
		
		Show();
	}

	public void Show()
	{
		Animator.SetTrigger("Show");
	}
	
	public void Hide()
	{
		Animator.SetTrigger("Hide");
	}


	
} // class MainMenuStreetTexts
