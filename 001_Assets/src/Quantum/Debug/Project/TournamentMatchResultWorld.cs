/*
 * Drives the tournament result screen's panels. Show fills every text proxy with the localized
 * elimination or qualified string. The panel methods then fire animator triggers to switch between
 * the elimination, qualified and winner panels. The winner panel's badge uses the first race
 * result, or the local player when there are no results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class TournamentMatchResultWorld : MainMenuWorldScreen
{
	public OnlineBadgeElement OnlineBadge;

	public Animator EliminationPanelAnimator;

	public Animator QualifiedPanelAnimator;

	public Animator WinnerPanelAnimator;

	public LocalizedString EliminationString;

	public LocalizedString QualifiedString;

	public List<TextProxy> EliminationTextProxy;

	public List<TextProxy> QualifiedTextProxy;

	/// <summary>
	/// Hashed once so the panel methods pass integer trigger IDs.
	/// </summary>
	private int panelActiveTriggerID = Animator.StringToHash("Active");

	private int panelInactiveTriggerID = Animator.StringToHash("Inactive");

	private int panelShowTriggerID = Animator.StringToHash("Show");

	private int panelHideTriggerID = Animator.StringToHash("Hide");

	public override void Show()
	{
		base.Show();
		foreach (TextProxy item in EliminationTextProxy)
		{
			// The localized string is looked up again for each proxy on every Show.
			item.SetText(EliminationString.GetLocalizedString());
		}
		foreach (TextProxy item2 in QualifiedTextProxy)
		{
			item2.SetText(QualifiedString.GetLocalizedString());
		}
	}

	public void ShowEliminationPanel()
	{
		WinnerPanelAnimator.SetTrigger(panelInactiveTriggerID);
		// The elimination panel uses the Active and Inactive triggers, while the qualified and
		// winner panels use Show and Hide.
		EliminationPanelAnimator.SetTrigger(panelActiveTriggerID);
		QualifiedPanelAnimator.SetTrigger(panelInactiveTriggerID);
	}

	public void ShowQualifiedPanel()
	{
		WinnerPanelAnimator.SetTrigger(panelInactiveTriggerID);
		QualifiedPanelAnimator.SetTrigger(panelShowTriggerID);
		EliminationPanelAnimator.SetTrigger(panelHideTriggerID);
	}

	public void ShowWinnerPanelAnimator()
	{
		// An empty result list falls back to the local player; otherwise entry 0 is shown as the
		// winner.
		if (gameStateManager.PlayerRaceResults.Count == 0)
		{
			OnlineBadge.SetLocalPlayerData();
		}
		else
		{
			PlayerRaceResult playerRaceResult = gameStateManager.PlayerRaceResults[0];
			OnlineBadge.SetPlayerData(playerRaceResult.PlayerSimulationData.Nickname, playerRaceResult.PlayerCustomization);
		}
		QualifiedPanelAnimator.SetTrigger(panelHideTriggerID);
		WinnerPanelAnimator.SetTrigger(panelShowTriggerID);
	}

	public void HideElements()
	{
		QualifiedPanelAnimator.SetTrigger(panelHideTriggerID);
	}
}
