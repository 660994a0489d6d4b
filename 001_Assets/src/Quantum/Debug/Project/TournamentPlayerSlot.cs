/*
 * Renders one player or NPC icon inside a tournament room slot. SetIcon shows the highlight for
 * the local player in the current phase, loads the badge icon by hashed ID, and fades the icon's
 * tone for past phases. On a state change it also toggles the defeated marker and may play the
 * defeat effect. iconState and defeatedAnimationPlayed carry over between calls until Clear resets
 * them, so the defeat effect plays at most once per slot use.
 */
using Coffee.UIEffects;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class TournamentPlayerSlot : SRMonoBehaviour
{
	public Image Background;

	public Image PlayerIcon;

	public UIEffect IconUIEffect;

	public GameObject DefeatVFX;

	public GameObject Highlight;

	public GameObject DefeatedIcon;

	public Sprite EmptySprite;

	public Sprite LoadingSprite;

	private bool defeatedAnimationPlayed;

	/// <summary>
	/// The last state SetIcon applied; the defeat switch runs only when the player's state differs
	/// from it.
	/// </summary>
	private TournamentPlayerState iconState;

	public void SetIcon(TournamentPlayer player, TournamentPhaseData phaseData)
	{
		// A local player who was knocked out loses the highlight even in the current phase.
		if (player.LocalPlayer && phaseData.CurrentPhase && player.State != TournamentPlayerState.KnockedOut)
		{
			Background.gameObject.SetActive(value: false);
			Highlight.gameObject.SetActive(value: true);
		}
		else
		{
			Background.gameObject.SetActive(value: true);
			Highlight.gameObject.SetActive(value: false);
		}
		onlineManager.TournamentManager.GetTournamentData();
		HashString iconID = new HashString(player.PlayerIcon);
		BadgeIconData icon = uiManager.PlayerCustomizationData.GetIcon(iconID);
		PlayerIcon.sprite = icon.Image;
		PlayerIcon.gameObject.SetActive(value: true);
		// The tone is set from the phase first; a knockout or timeout in the switch below then
		// forces it to full.
		SetIconUIEffect(phaseData.CurrentPhase);
		if (player.State != iconState)
		{
			switch (player.State)
			{
			case TournamentPlayerState.KnockedOut:
			case TournamentPlayerState.Timeout:
				// Rate 1 applies the full tone effect to mark a defeated player.
				IconUIEffect.SetRate(1f, UIEffectTweener.CullingMask.Tone);
				DefeatedIcon.SetActive(value: true);
				if (phaseData.CurrentPhase && !defeatedAnimationPlayed)
				{
					// Switching the effect object off and on again restarts it, even if it was
					// still active.
					DefeatVFX.SetActive(value: false);
					DefeatVFX.SetActive(value: true);
					defeatedAnimationPlayed = true;
				}
				break;
			case TournamentPlayerState.Waiting:
			case TournamentPlayerState.Ready:
			case TournamentPlayerState.Playing:
				DefeatedIcon.SetActive(value: false);
				break;
			}
			// Example: after Clear, iconState is None, so a first KnockedOut shows the marker; a
			// second KnockedOut call skips the switch.
			iconState = player.State;
		}
	}

	public void SetNPC(NPCData npcData, TournamentPhaseData phaseData)
	{
		BadgeIconData icon = uiManager.PlayerCustomizationData.GetIcon(npcData.Icon);
		PlayerIcon.sprite = icon.Image;
		DefeatedIcon.SetActive(value: false);
		PlayerIcon.gameObject.SetActive(value: true);
		SetIconUIEffect(phaseData.CurrentPhase);
	}

	/// <summary>
	/// Unlike SetIcon, this does not compare states; only defeatedAnimationPlayed stops the effect
	/// from replaying.
	/// </summary>
	public void SetNPCKnockout(TournamentPhaseData phaseData)
	{
		IconUIEffect.SetRate(1f, UIEffectTweener.CullingMask.Tone);
		if (phaseData.CurrentPhase && !defeatedAnimationPlayed)
		{
			DefeatVFX.SetActive(value: false);
			DefeatVFX.SetActive(value: true);
			defeatedAnimationPlayed = true;
		}
		PlayerIcon.gameObject.SetActive(value: true);
		DefeatedIcon.SetActive(value: true);
	}

	private void SetIconUIEffect(bool currentPhase)
	{
		// Past phases get the full tone rate of 1, and the current phase gets 0.
		if (!currentPhase)
		{
			IconUIEffect.SetRate(1f, UIEffectTweener.CullingMask.Tone);
		}
		else
		{
			IconUIEffect.SetRate(0f, UIEffectTweener.CullingMask.Tone);
		}
	}

	public void Clear()
	{
		PlayerIcon.gameObject.SetActive(value: false);
		Background.sprite = EmptySprite;
		Highlight.gameObject.SetActive(value: false);
		DefeatedIcon.SetActive(value: false);
		// None differs from every real state, so the next SetIcon always runs the state switch.
		iconState = TournamentPlayerState.None;
		defeatedAnimationPlayed = false;
	}
}
