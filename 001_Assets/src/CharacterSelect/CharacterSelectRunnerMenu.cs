/*
 * Runs one player's character-picking sub-panel. It fills a row of slot children with the active
 * characters, then one random-character slot, and highlights the slot that matches the selector's
 * current character. Initialize and Show both rebuild the slots, so the row is refreshed each time
 * the panel appears. SetReady, SelectRandom and CancelOption act on the selector that the base
 * sub-panel resolves for this panel.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class CharacterSelectRunnerMenu : CharacterSelectSubPanel
{
    /// <summary>
    /// Each child is one slot, and a slot's index is its child position. The row needs at least one
    /// more child than there are active characters, for the trailing random slot.
    /// </summary>
    public Transform RunnersSlots;
    public Image MaximizeButtonIcon;
    public Image RandomButtonIcon;
    public TMP_Text HighlightedCharacterName;

    public CharacterSelectBase CharacterSelectBase { get; set; }

    public override void Initialize(int selectorNumber, CharacterSelectBase characterSelect)
    {
        base.Initialize(selectorNumber, characterSelect);
        CharacterSelectBase = characterSelect;
        SetSlotsData();
    }

    public override void Show()
    {
        base.Show();
        stellarUISystem.IconsManager.SetButtonIcon(MaximizeButtonIcon, UIKey.Option1, selector.PlayerIndex);
        stellarUISystem.IconsManager.SetButtonIcon(RandomButtonIcon, UIKey.Option2, selector.PlayerIndex);

        
        UINavigator.EnableNavigation(false);
        if (CharacterSelectBase.SkinChangePrompt != null && selector.PlayerIndex == 0)
        {
            CharacterSelectBase.SkinChangePrompt.SetActive(false);
        }
        SetSlotsData();
    }

    private void SetSlotsData()
    {
        // Slot i gets character i. A locked character's slot is still shown but has Enabled set to
        // false.
        var characters = uiManager.MainMenuData.GetActiveCharacters();
        for (int i=0; i<characters.Count; i++)
        {
            var characterID = characters[i].Hash;
            var characterData = stellarData.CharactersDetails.GetCharacterDetails(characterID);
            var slot = GetRunnerSlot(i);
            slot.SetData(characterData, this);
            slot.ToggleElement(true);
            slot.Enabled = characterData.Locked == false;
            if (selector.CharacterID.Hash == characterID)
            {
                UINavigator.HighlightIndex(slot.NavigationIndex);
            }
        }

        // The random slot comes right after the last character slot: with 5 characters it is child
        // 5, and children 6 onward are hidden.
        var randomSlot = GetRunnerSlot(characters.Count);
        randomSlot.SetData(null, this, true);
        randomSlot.ToggleElement(true);
        for (int i = characters.Count+1; i < RunnersSlots.childCount; i++)
        {
            GetRunnerSlot(i).ToggleElement(false);
        }

        // This runs after the character loop, so choosing random moves the highlight to the first
        // active element even when a character slot was highlighted.
        if (selector.RandomCharacter)
        {
            UINavigator.HighlightFirstActiveElement(false);
        }
    }

    private void Update()
    {
        if (selector.Reserved)
        {
            var auxLocation = selector.Location;
        }
    }

    /// <summary>
    /// Marks the selector ready, applies the saved default input profile to this player index, and
    /// plays the ready sound.
    /// </summary>
    public void SetReady()
    {
        selector.SetReady(true);
        stellarInputSystem.AssignInputProfile(saveManager.Data.DefaultProfile, selector.PlayerIndex);
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/PlayerReady");

    }
    public void SelectRandom()
    {
        selector.SetRandomCharacter(true);
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Select");

    }

    private CharacterSelectPanelRunnerSlot GetRunnerSlot(int index)
    {
        return RunnersSlots.GetChild(index).GetComponent<CharacterSelectPanelRunnerSlot>();
    }

    /// <summary>
    /// Acts only once the selector is ready and does nothing otherwise. For player 0 it shows the
    /// skin-change prompt again, which Show hid.
    /// </summary>
    public void CancelOption()
    {
        if (selector.Ready)
        {
            if (CharacterSelectBase.SkinChangePrompt != null && selector.PlayerIndex == 0)
            {
                CharacterSelectBase.SkinChangePrompt.SetActive(true);
            }
            ReturnToLocation(CharacterSelectorLocation.EditMenu);
        }
    }
}
