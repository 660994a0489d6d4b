/*
 * Drives one runner slot in the character select grid, either bound to a single character or
 * acting as the random pick. SetData fills the level, experience bar and lock state, then requests
 * the character render asynchronously and waits for the matching load event. Highlighting a slot
 * updates the runner menu's current costume and the character data panel. Selecting it writes the
 * chosen character and costume into the lobby manager, rebuilds the local player list around a
 * single player, and returns to the hub panel. SetData must run before either of these, because
 * both read the hub reference it stores.
 */
using System.Collections.Generic;
using Photon.Realtime;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class MainMenuPanelRunnerSlot : UINavigationElement
{
	[Header("Character Panel")]
	public RectTransform HighlightRef;

	public List<Image> ColoredHighlightsImages;

	public Image CharacterRender;

	public Image CharacterExperienceFill;

	public TMP_Text CharacterLevel;

	public Image SelectedImage;

	public GameObject LevelGameObject;

	public GameObject Locked;

	private MainMenuHub newMainMenu;

	/// <summary>
	/// Left at its default value for the random slot, so lookups keyed by it there see an empty ID.
	/// </summary>
	private HashString characterID;

	/// <summary>
	/// Tags this slot's render request so that the shared static load event can be matched to it.
	/// </summary>
	private string iconOperationID;

	/// <summary>
	/// Only ever set to true here, by SetData with random.
	/// </summary>
	private bool randomSlot;

	private FileLoadingManager fileLoadingManager => GameManager.Instance.FileLoadingManager;

	private ProgressionManager progressionManager => GameManager.Instance.DataManager.ProgressionManager;

	private UIManager uiManager => GameManager.Instance.UIManager;

	private SaveManager saveManager => GameManager.Instance.SaveManager;

	private AudioManager audioManager => GameManager.Instance.AudioManager;

	public void SetData(CharacterDetails characterDetails, MainMenuHub newMainMenu, bool random = false)
	{
		this.newMainMenu = newMainMenu;
		// The random slot shows no level or lock and never loads a render, so it returns before
		// touching characterDetails, which is null in that case.
		if (random)
		{
			Locked.SetActive(value: false);
			LevelGameObject.SetActive(value: false);
			randomSlot = random;
			return;
		}
		LevelGameObject.SetActive(value: true);
		HashString characterID = characterDetails.CharacterID;
		this.characterID = characterID;
		int characterLevel = progressionManager.GetCharacterLevel(characterID);
		CharacterLevel.text = characterLevel.ToString();
		int experience = saveManager.Data.GetCharacterStats(this.characterID).Experience;
		int experienceEnd = progressionManager.GetCharacterLevelData(this.characterID).ExperienceEnd;
		int experienceStart = progressionManager.GetCharacterLevelData(this.characterID).ExperienceStart;
		// Maps the saved experience within the current level's start to end span onto the image's
		// 0 to 1 fill range.
		CharacterExperienceFill.fillAmount = MathUtils.MapRange(experience, experienceStart, experienceEnd, 0f, 1f);
		// The event is static and shared by every slot, so the handler filters by operation ID. It
		// subscribes before the load starts so that an immediate callback is not missed.
		FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
		// The GameObject name is the key, so slots need distinct names or one slot could take
		// another's sprite.
		iconOperationID = base.gameObject.name;
		fileLoadingManager.LoadCharacterRenderSprite(iconOperationID, this.characterID.Hash, 0);
		Locked.SetActive(characterDetails.Locked);
	}

	private void CharacterRenderLoaded(string operationID, Sprite sprite)
	{
		// Ignores renders requested by other slots. It unsubscribes only once its own render
		// arrives.
		if (!(operationID != iconOperationID))
		{
			FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
			CharacterRender.sprite = sprite;
		}
	}

	public override void ElementSelected(int playerIndex)
	{
		base.ElementSelected(playerIndex);
		dataSystem.LocalPlayers.Clear();
		if (randomSlot)
		{
			// Range's integer form excludes the upper bound, so with five active characters the
			// index is 0 to 4. The list must not be empty.
			List<HashString> activeCharacters = uiManager.MainMenuData.GetActiveCharacters();
			int index = UnityEngine.Random.Range(0, activeCharacters.Count);
			newMainMenu.MainMenuLobbyManager.CharacterID = activeCharacters[index];
			newMainMenu.MainMenuLobbyManager.CharacterCostume = 0;
			newMainMenu.MainMenuCostumeFooter.gameObject.SetActive(value: false);
		}
		else
		{
			newMainMenu.MainMenuCostumeFooter.gameObject.SetActive(value: true);
			newMainMenu.MainMenuLobbyManager.CharacterID = characterID;
			// Uses the costume that ToggleHighlight last stored on the runner menu.
			newMainMenu.MainMenuLobbyManager.CharacterCostume = newMainMenu.MainMenuRunnerMenu.Costume;
			audioManager.PlayCharacterCatchPhrase(characterID, playerIndex);
		}
		newMainMenu.MainMenuLobbyManager.RandomCharacter = randomSlot;
		// After selection, LocalPlayers holds exactly this one player, at index 0 and with the
		// main user's nickname.
		StellarPlayer stellarPlayer = new StellarPlayer();
		stellarPlayer.PlayerIndex = 0;
		stellarPlayer.SetNickname(dataSystem.MainUserNickname);
		stellarPlayer.AddCharacter(newMainMenu.MainMenuLobbyManager.CharacterID, newMainMenu.MainMenuLobbyManager.CharacterCostume, randomSlot);
		dataSystem.LocalPlayers.Add(stellarPlayer);
		// Clears every slot's selected marker before turning this one on, so only one marker stays
		// visible.
		newMainMenu.MainMenuRunnerMenu.UnSelectSlots();
		SelectedImage.gameObject.SetActive(value: true);
		newMainMenu.MainMenuCostumeFooter.LoadCostumes();
		newMainMenu.MainMenuRunnerMenu.Hide();
		newMainMenu.MainMenuHubPanel.Show();
	}

	public override void ToggleHighlight(bool highlighted, int playerIndex)
	{
		// -1 stands for the first local player.
		if (playerIndex == -1)
		{
			playerIndex = dataSystem.Player1Index;
		}
		if (highlighted)
		{
			// A default value means no saved entry, so the costume falls back to 0.
			LastSelectedCharacterCostume lastSelectedCharacterCostume = saveManager.Data.GetLastSelectedCharacterCostume(characterID);
			if (lastSelectedCharacterCostume.Equals(default(LastSelectedCharacterCostume)))
			{
				newMainMenu.MainMenuRunnerMenu.Costume = 0;
			}
			else
			{
				newMainMenu.MainMenuRunnerMenu.Costume = lastSelectedCharacterCostume.CostumeID;
			}
			newMainMenu.PlayerHighlights.MovePlayerHighlight(playerIndex, HighlightRef);
			if (randomSlot)
			{
				newMainMenu.CharacterDataPanel.Hide();
			}
			else
			{
				newMainMenu.MainMenuRunnerMenu.HighlitedCharacterID = characterID;
				newMainMenu.CharacterDataPanel.Show();
				newMainMenu.CharacterDataPanel.UpdateCharacterData(characterID);
			}
			newMainMenu.MainMenuRunnerMenu.Random = randomSlot;
			newMainMenu.MainMenuCostumeFooter.LoadCostumes();
			newMainMenu.UpdateCharacter();
		}
	}
}
