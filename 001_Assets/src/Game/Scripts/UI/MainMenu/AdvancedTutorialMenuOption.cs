/*
 * Menu entry for one advanced tutorial. It shows the tutorial's icon and a completed badge when
 * the tutorial's game mode ID is in the save data's completed list.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedTutorialMenuOption : UINavigationElement 
{
	[Header("Advanced Tutorial Menu Option")]
	public Image TutorialIcon;
	public Image CompletedIcon;
	public AdvancedTutorialInfo tutorialInfo;

	public void SetupTutorialInfo(AdvancedTutorialInfo newTutorialInfo)
	{
		tutorialInfo = newTutorialInfo;

		// A missing icon sprite leaves the previously assigned sprite in place.
		if (tutorialInfo.IconSprite != null)
		{
			TutorialIcon.sprite = tutorialInfo.IconSprite;
		}

		var completed = GameManager.Instance.SaveManager.Data.CompletedAdvancedTutorials.IndexOf(tutorialInfo.GameModeID) != -1;
		if (completed)
		{
			CompletedIcon.gameObject.SetActive(true);
		}
		else
		{
			CompletedIcon.gameObject.SetActive(false);
		}
	}

	public void SetCompletedState(bool completed)
	{
		CompletedIcon.gameObject.SetActive(completed);
	}
}
