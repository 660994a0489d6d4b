/*
 * Shows a row of costume tabs for the character being picked in the lobby or, when it is active,
 * the runner menu, and lets the player cycle through that character's unlocked costumes with the
 * right and left triggers. LoadCostumes builds the unlocked list, shows one tab per costume, hides
 * spare tabs and reselects the stored costume. ChangeCostume moves the tab highlight, writes the
 * index back to whichever menu is active and refreshes the character. UpdatePanel is polled for
 * trigger input. A 0.4 second cooldown after each trigger-driven change blocks further changes.
 * Initialize must run before LoadCostumes or ChangeCostume, since both read the hub it stores.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCostumeFooter : SRMonoBehaviour
{
	public UINavigator Tabs;

	public RectTransformAutoRebuild RectTransformAutoRebuild;

	public Image buttonIconLeft;

	public Image buttonIconRight;

	/// <summary>
	/// Index of the highlighted tab, which is also the position in the unlocked-costume list.
	/// </summary>
	private int currentIndex;

	/// <summary>
	/// Unlocked-costume count from the last LoadCostumes; bounds the wrap-around in UpdatePanel.
	/// </summary>
	private int maxCostumes;

	private MainMenuHub newMainMenu;

	private bool onCooldown;

	private StellarInputSystem inputSystem => StellarManager.Instance.InputSystem;

	private StaltaRioudioSystem audioSystem => StellarManager.Instance.AudioSystem;

	public void Initialize(MainMenuHub newMainMenu)
	{
		RectTransformAutoRebuild.gameObject.SetActive(value: true);
		Tabs.gameObject.SetActive(value: true);
		this.newMainMenu = newMainMenu;
	}

	/// <summary>
	/// Keeps costumes whose UnlockableID is 0, plus those matched by a saved unlockable of type
	/// Skins with the same ID. Source order is kept, so list index i is tab i.
	/// </summary>
	public List<CharacterCostumeData> GetCharacterUnlockedCostumes(int characterID)
	{
		CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(characterID);
		List<Unlockable> unlockables = saveManager.Data.Unlockables;
		List<CharacterCostumeData> list = new List<CharacterCostumeData>();
		for (int i = 0; i < characterDetails.Costumes.Count; i++)
		{
			CharacterCostumeData skin = characterDetails.Costumes[i];
			if (skin.UnlockableID == 0 || unlockables.Any((Unlockable x) => x.UnlockableID == skin.UnlockableID && x.Type == UnlockableType.Skins))
			{
				list.Add(skin);
			}
		}
		return list;
	}

	public void Deactivate()
	{
		RectTransformAutoRebuild.gameObject.SetActive(value: false);
		Tabs.gameObject.SetActive(value: false);
	}

	public void Activate()
	{
		RectTransformAutoRebuild.gameObject.SetActive(value: true);
		Tabs.gameObject.SetActive(value: true);
	}

	public void LoadCostumes()
	{
		onCooldown = false;
		List<CharacterCostumeData> characterUnlockedCostumes = GetCharacterUnlockedCostumes(newMainMenu.MainMenuLobbyManager.CharacterID.Hash);
		int num = newMainMenu.MainMenuLobbyManager.CharacterCostume;
		bool randomCharacter = newMainMenu.MainMenuLobbyManager.RandomCharacter;
		// Values from the runner menu, when it is active, replace the lobby values read above.
		if (newMainMenu.MainMenuRunnerMenu.Active)
		{
			characterUnlockedCostumes = GetCharacterUnlockedCostumes(newMainMenu.MainMenuRunnerMenu.HighlitedCharacterID.Hash);
			num = newMainMenu.MainMenuRunnerMenu.Costume;
			randomCharacter = newMainMenu.MainMenuRunnerMenu.Random;
		}
		// Hides the footer for a random character or for one or no costumes, but the tabs below
		// are still updated.
		if (characterUnlockedCostumes.Count <= 1 || randomCharacter)
		{
			Deactivate();
		}
		else
		{
			Activate();
		}
		// Assumes Tabs has at least as many children as costumes; GetChild throws for an index
		// past the end.
		for (int i = 0; i < characterUnlockedCostumes.Count; i++)
		{
			characterUnlockedCostumes[i].CostumeName.GetLocalizedString();
			GetCostumeTab(i).ToggleElement(true);
			if (num != i)
			{
				GetCostumeTab(i).Animator.ResetTrigger("Selected");
				GetCostumeTab(i).Animator.SetTrigger("UnSelected");
			}
		}
		// Ignores the cooldown so that reloading does not start one; onCooldown was cleared above,
		// so this change is not dropped.
		ChangeCostume(num, ignoreCooldown: true);
		maxCostumes = characterUnlockedCostumes.Count;
		// Hides leftover tabs, e.g. 3 costumes with 5 tabs hides tabs 3 and 4.
		for (int j = characterUnlockedCostumes.Count; j < Tabs.transform.childCount; j++)
		{
			GetCostumeTab(j).ToggleElement(false);
		}
		RectTransformAutoRebuild.Rebuild();
	}

	/// <summary>
	/// Dropped entirely while on cooldown, even with ignoreCooldown set.
	/// </summary>
	public void ChangeCostume(int index, bool ignoreCooldown = false)
	{
		if (!onCooldown)
		{
			if (index != currentIndex)
			{
				GetCostumeTab(currentIndex).Animator.ResetTrigger("Selected");
				GetCostumeTab(currentIndex).Animator.SetTrigger("UnSelected");
			}
			currentIndex = index;
			if (newMainMenu.MainMenuRunnerMenu.Active)
			{
				newMainMenu.MainMenuRunnerMenu.Costume = index;
			}
			else
			{
				newMainMenu.MainMenuLobbyManager.CharacterCostume = index;
			}
			newMainMenu.UpdateCharacter();
			// Sets the new tab's Selected trigger on the next frame, after this frame's UnSelected
			// triggers.
			StartCoroutine(TriggerAnimationNextFrame());
			if (!ignoreCooldown)
			{
				onCooldown = true;
				StartCoroutine(SkinChangeCooldown());
			}
		}
	}

	private IEnumerator TriggerAnimationNextFrame()
	{
		yield return null;
		GetCostumeTab(currentIndex).Animator.ResetTrigger("UnSelected");
		GetCostumeTab(currentIndex).Animator.SetTrigger("Selected");
	}

	private IEnumerator SkinChangeCooldown()
	{
		yield return new WaitForSeconds(0.4f);
		onCooldown = false;
	}

	public UINavigationElement GetCostumeTab(int tabIndex)
	{
		return Tabs.transform.GetChild(tabIndex).GetComponent<UINavigationElement>();
	}

	/// <summary>
	/// Right wraps forward and left wraps back, e.g. with 3 costumes, 2 goes to 0 and 0 goes to 2.
	/// A single costume plays an error sound instead.
	/// </summary>
	public void UpdatePanel()
	{
		if (onCooldown)
		{
			return;
		}
		if (inputSystem.GetUIInputDown(UIKey.TriggerR, ""))
		{
			if (maxCostumes == 1)
			{
				audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Error");
				return;
			}
			int num = currentIndex + 1;
			if (num >= maxCostumes)
			{
				num = 0;
			}
			ChangeCostume(num);
		}
		else if (inputSystem.GetUIInputDown(UIKey.TriggerL, ""))
		{
			if (maxCostumes == 1)
			{
				audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Error");
				return;
			}
			int num2 = currentIndex - 1;
			if (num2 < 0)
			{
				num2 = maxCostumes - 1;
			}
			ChangeCostume(num2);
		}
	}
}
