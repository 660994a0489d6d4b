/*
 * Runs the runner-choice slots and the per-selector ready panel of a character select screen,
 * reaching shared state through GameManager's current character select and indexing its selectors
 * by a stored selector number. Slots are filled from CharacterDetails and load their render art
 * asynchronously, matching the static CharacterRenderLoaded event to their own operation ID.
 * Choosing a slot writes the character into the selector and moves it to ReadySelection when
 * online, or straight to Ready offline. The ready panel rebuilds itself from selector state on
 * Show, listens to static reservation events until Clean, and polls its reserved device in Update.
 * SetSelector and SetData must run before a slot is highlighted or selected, because both paths
 * use what they store.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QB = Quantum.ResourceManagerStatic;
using UnityEngine.Localization;
using HashString = Quantum.HashString;

[Serializable]
public class CharacterSelectPanelUINavigationElement : UINavigationElement
{
    /// <summary>
    /// Anchor that the player's highlight frame is moved onto while this element is highlighted.
    /// </summary>
    [Header("Character Panel")]
    public RectTransform HighlightRef;
    /// <summary>
    /// Every non-null image here is tinted with the player's highlight colour in SetColor.
    /// </summary>
    public List<Image> ColoredHighlightsImages;
    
    /// <summary>
    /// Index into SelectorsManager.Selectors; it is 0 until SetSelector runs, so the selector
    /// property points at the first selector before then.
    /// </summary>
    protected int selectorNumber;

    private UIManager uiManager => GameManager.Instance.UIManager;
    private CharacterSelectBase characterSelect => uiManager.MainMenu.CurrentCharacterSelect;

    /// <summary>
    /// Looked up on every access, so it follows whichever character select the main menu currently
    /// holds.
    /// </summary>
    protected CharacterSelector selector => uiManager.MainMenu.CurrentCharacterSelect.SelectorsManager.Selectors[selectorNumber];

    public void SetSelector(int selectorNumber)
    {
        this.selectorNumber = selectorNumber;
    }

    /// <summary>
    /// The colour comes from the player that owns this element's selector, not from the player
    /// passed to ToggleHighlight; if no highlight exists for that player, the images keep their
    /// current colour.
    /// </summary>
    public void SetColor()
    {
        var playerIndex = selector.PlayerIndex;

        var highlight = characterSelect.PlayerHighlights.GetPlayerHighlight(playerIndex);
        if (highlight != null)
        {
            foreach (var image in ColoredHighlightsImages)
            {
                if (image != null) image.color = highlight.Color;
            }
        }
    }

    /// <summary>
    /// Recolours on both highlight and unhighlight, but only moves the highlight frame and changes
    /// reservations when highlighted.
    /// </summary>
    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);
        
        SetColor();

        //Player 1 is the default. It's supposed to be assigned whenever a menu has no active player
        if (playerIndex == -1) playerIndex = dataSystem.Player1Index;
        
        if (highlighted)
        {
            characterSelect.PlayerHighlights.MovePlayerHighlight(playerIndex, HighlightRef);
            
            // When the player's current selector is a different one, its reservation is dropped
            // and this element's selector is reserved with the Highlight context; the ready panel
            // then highlights its current element and stops there.
            var currentSelector = characterSelect.SelectorsManager.GetPlayerCurrentSelector(playerIndex);
            if (currentSelector != null && currentSelector.SelectorNumber != selectorNumber)
            {
                currentSelector.CancelReserve();
                selector.ReserveSelector(currentSelector, ReserveSelectorContext.Highlight);
            }
        }
    }
}

[Serializable]
public class CharacterSelectPanelRunnerSlot : CharacterSelectPanelUINavigationElement
{
    public Image CharacterRender;
    public Image CharacterExperienceFill;
    public TMPro.TMP_Text CharacterLevel;
    public GameObject Locked;
    public GameObject CharacterLevelContainer;
    public GameObject ExperienceBar;

    public Sprite RandomSprite;
    
    /// <summary>
    /// Set by SetData; it is not assigned before SetData runs, so ElementSelected and
    /// ToggleHighlight depend on that call.
    /// </summary>
    private CharacterSelectRunnerMenu characterSelectRunnerMenu;
    private HashString characterID;
    /// <summary>
    /// Key used to pick this slot's result out of the shared render-loaded event.
    /// </summary>
    private string iconOperationID;
    private string characterName;
    private bool randomSlot;
    
    private FileLoadingManager fileLoadingManager => GameManager.Instance.FileLoadingManager;
    private ProgressionManager progressionManager => GameManager.Instance.DataManager.ProgressionManager;
    protected StellarOnlineSystem stellarOnlineSystem => StellarManager.Instance.OnlineSystem;
    private SaveManager saveManager => GameManager.Instance.SaveManager;

    /// <summary>
    /// A random slot only shows the random sprite and hides the level, experience and lock visuals;
    /// it never subscribes for a render load.
    /// </summary>
    public void SetData(CharacterDetails characterDetails, CharacterSelectRunnerMenu runnerMenu, bool random = false)
    {
        characterSelectRunnerMenu = runnerMenu;

        if (random)
        {
            randomSlot = true;
            
            Locked.SetActive(false);
            CharacterLevelContainer.SetActive(false);
            ExperienceBar.SetActive(false);

            CharacterRender.sprite = RandomSprite;
            return;
        }
        
        // Calling again with the same character returns here, so the level, fill and render are
        // not refreshed or reloaded.
        if(characterID == characterDetails.CharacterID) return;
        
        characterID = characterDetails.CharacterID;
        characterName = characterDetails.CharacterName.GetLocalizedString();

        var level = progressionManager.GetCharacterLevel(characterID);
        CharacterLevel.text = level.ToString();
        
        var characterExperience = saveManager.Data.GetCharacterStats(characterID).Experience;
        var LevelExp = progressionManager.GetCharacterLevelData(characterID).ExperienceEnd;
        var LevelExpLast = progressionManager.GetCharacterLevelData(characterID).ExperienceStart;

        // Places the saved experience between the level's ExperienceStart and ExperienceEnd on a
        // 0..1 scale for the image fill.
        CharacterExperienceFill.fillAmount = MathUtils.MapRange(characterExperience, LevelExpLast, LevelExp, 0, 1);

        Locked.SetActive(characterDetails.Locked);
        
        // The event is static and shared by every loader, so the handler below must filter by
        // operation ID and unsubscribe itself.
        FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;

        // The ID joins the object name and selector number: an object named "Slot" on selector 2
        // gives "Slot2".
        iconOperationID = gameObject.name + selectorNumber;
        fileLoadingManager.LoadCharacterRenderSprite(iconOperationID, characterID.Hash, 0);
    }

    /// <summary>
    /// Ignores results meant for other requests and unsubscribes after its own, so one load sets
    /// the sprite once.
    /// </summary>
    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        if (operationID != iconOperationID) return;

        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
        CharacterRender.sprite = sprite;
    }

    public override void ElementSelected(int playerIndex)
    {
        base.ElementSelected(playerIndex);

        // Online, choosing only moves the selector to ReadySelection; offline, the selector is
        // marked ready and goes straight to Ready, and a CPU selector leaves CPU editing first.
        if (randomSlot)
        {
            if (stellarOnlineSystem.OnlineActive)
            {
                characterSelectRunnerMenu.SelectRandom();
                selector.SetLocation(CharacterSelectorLocation.ReadySelection);
            }
            else
            {
                if (selector.IsCPU) characterSelectRunnerMenu.CharacterSelectBase.EditingCPU = false;
                characterSelectRunnerMenu.SelectRandom();
                characterSelectRunnerMenu.SetReady();
                selector.SetLocation(CharacterSelectorLocation.Ready);
            }

            // The skin change prompt appears only for the selector of player index 0, and only if
            // the character select has one.
            if (characterSelectRunnerMenu.CharacterSelectBase.SkinChangePrompt != null && selector.PlayerIndex == 0)
            {
                characterSelectRunnerMenu.CharacterSelectBase.SkinChangePrompt.SetActive(true);
            }
        }
        else
        {
            // Clears any earlier random choice before the chosen character ID is written.
            selector.SetRandomCharacter(false);
            selector.SetCharacterID(characterID);

            if (selector.SelectedCharacterName != null)
            {
                selector.SelectedCharacterName.text = characterName;
            }
            
            if (stellarOnlineSystem.OnlineActive)
            {
                selector.SetLocation(CharacterSelectorLocation.ReadySelection);
            }
            else
            {
                if (selector.IsCPU) characterSelectRunnerMenu.CharacterSelectBase.EditingCPU = false;
                
                if (characterSelectRunnerMenu.CharacterSelectBase.SkinChangePrompt != null && selector.PlayerIndex == 0)
                {
                    characterSelectRunnerMenu.CharacterSelectBase.SkinChangePrompt.SetActive(true);
                }

                selector.SetLocation(CharacterSelectorLocation.Ready);
                characterSelectRunnerMenu.SetReady();
            }
        }
    }

    /// <summary>
    /// Adds to the base highlight by showing this slot's stored name in the menu's shared name
    /// text; for a random slot this is whatever name SetData last stored, or null.
    /// </summary>
    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);

        if (highlighted)
        {
            characterSelectRunnerMenu.HighlightedCharacterName.text = characterName;
        }
    }
}

public class CharacterSelectProfileOption : CharacterSelectPanelUINavigationElement
{
    public TMPro.TMP_Text ButtonText;
    public GameObject SelectedIcon;

    public void SetText(string text)
    {
        ButtonText.text = text;
    }

    /// <summary>
    /// Shows or hides the selected-state icon.
    /// </summary>
    public void SetSelected(bool state)
    {
        SelectedIcon.SetActive(state);
    }
}

/// <summary>
/// Panel shown while a selector is at Ready or ReadySelection, with edit, delete and ready actions
/// and the chosen character's render.
/// </summary>
public class CharacterSelectReadyMenu : CharacterSelectSubPanel
{
    public Image CharacterRender;
    public Animator CharacterRenderAnimator;

    public UINavigationElement EditButtonLarge;
    public UINavigationElement EditButton;
    public UINavigationElement DeleteButton;
    public GameObject ReadySelection;
    public GameObject ReadyState;
    public GameObject CPUIcon;
    public GameObject CharacterLevelIcon;
    public TMPro.TMP_Text CharacterLevelText;
    public TMPro.TMP_Text CharacterLevelTextShadow;
    
    public RectTransform PanelHighlightRef;

    public Sprite RandomSprite;

    public CharacterSelectPanel[] CharacterPanels;
    
    /// <summary>
    /// Cache of what the render currently shows, so Show reloads only when character or costume
    /// changes; -1 and a default ID mean nothing loaded.
    /// </summary>
    private HashString currentCharacterID;
    private int currentCostume = -1;

    private ProgressionManager progressionManager => GameManager.Instance.DataManager.ProgressionManager;

    public override void Initialize(int selectorNumber, CharacterSelectBase characterSelect)
    {
        base.Initialize(selectorNumber, characterSelect);

        // With fewer than two selectors, for example one, only the large edit button stays and
        // left/right overflow navigation is turned off; the delete button is toggled only in this
        // branch.
        if (characterSelect.SelectorsManager.Selectors.Count < 2)
        {
            DeleteButton.ToggleElement(false);
            EditButton.ToggleElement(false);
            EditButtonLarge.ToggleElement(true);

            UINavigator.ExtendedCalls.RightEnabled = false;
            UINavigator.ExtendedCalls.LeftEnabled = false;

            return;
        }
        
        EditButton.ToggleElement(true);
        EditButtonLarge.ToggleElement(false);
    }

    public override void Show()
    {
        base.Show();

        if (selector.SelectedCharacterName != null && !selector.RandomCharacter)
        {
            selector.SelectedCharacterName.gameObject.SetActive(true);
        }

        // At Ready the panel shows its ready state and takes the player's highlight; otherwise
        // navigation opens only if the selector is already reserved.
        if (selector.Location == CharacterSelectorLocation.Ready)
        {
            ReadyState.SetActive(true);
            ReadySelection.SetActive(false);

            selector.MovePlayerHighlight(PanelHighlightRef);
        }
        else
        {
            ReadyState.SetActive(false);
            ReadySelection.SetActive(true);
            if (selector.Reserved)
            {
                UINavigator.HighlightFirstActiveElement(false);
            }
            else
            {
                UINavigator.DisableNavigation();
            }
        }

        var playerCharacter = false;
        
        // A random choice resets the cache so that a later non-random Show always loads the
        // render.
        if (selector.RandomCharacter)
        {
            CharacterRender.sprite = RandomSprite;
            currentCharacterID = new HashString();
            currentCostume = -1;
            CharacterLevelIcon.SetActive(false);
        }
        else
        {
            // The level icon appears only for a human at player index 0; the level text is still
            // written for any non-CPU selector.
            playerCharacter = !selector.IsCPU && selector.PlayerIndex == 0 && !selector.RandomCharacter;
            CharacterLevelIcon.SetActive(playerCharacter);
            CPUIcon.SetActive(selector.IsCPU);

            if (!selector.IsCPU)
            {
                var characterLevel = progressionManager.GetCharacterLevel(selector.CharacterID); 
                CharacterLevelText.text = characterLevel.ToString();
                CharacterLevelTextShadow.text = CharacterLevelText.text;
            }
            
            if (currentCharacterID != selector.CharacterID || currentCostume != selector.CharacterCostume)
            {
                currentCharacterID = selector.CharacterID;
                currentCostume = selector.CharacterCostume;
                
                FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;

                // The operation ID is "ReadyMenu" plus the selector number, for example
                // "ReadyMenu1", matching the check in CharacterRenderLoaded.
                fileLoadingManager.LoadCharacterRenderSprite("ReadyMenu" + selectorNumber, currentCharacterID.Hash, 0);
            }
        }

        // These are static events raised for every selector, so the handlers filter by selector
        // number; Clean removes them.
        CharacterSelector.SelectorReserved += SelectorReserved;
        CharacterSelector.SelectorReserveCanceled += SelectorReserveCanceled;

        // A reservation made before this subscription is replayed here with context None, which
        // highlights the first active element.
        if (selector.Reserved)
        {
            SelectorReserved(selector, ReserveSelectorContext.None);
        }
    }

    public override void Hide()
    {
        base.Hide();

        if (selector.SelectedCharacterName != null) selector.SelectedCharacterName.gameObject.SetActive(false);

        CharacterLevelIcon.SetActive(false);
    }

    /// <summary>
    /// At ReadySelection the navigator is handed to the reserving player's device and a highlight
    /// is chosen by context: arriving from the right selector starts at index 0, a slot highlight
    /// keeps the current element, and anything else takes the first active element.
    /// </summary>
    private void SelectorReserved(CharacterSelector updatedSelector, ReserveSelectorContext context)
    {
        if(selector.SelectorNumber != updatedSelector.SelectorNumber) return;

        if (selector.Location == CharacterSelectorLocation.ReadySelection)
        {
            UINavigator.AssignSpecificPlayer(selector.PlayerIndex, selector.InputDeviceIndex);
            UINavigator.EnableNavigation();
            
            if (context == ReserveSelectorContext.ComingFromRightSelector)
            {
                UINavigator.SetCurrentIndex(0);
                UINavigator.HighlightCurrentElement();
            }
            else if (context == ReserveSelectorContext.Highlight)
            {
                UINavigator.HighlightCurrentElement();
                return;
            }
            else
            {
                UINavigator.HighlightFirstActiveElement();
            }
        }
        else if(selector.Location == CharacterSelectorLocation.Ready)
        {
            selector.MovePlayerHighlight(PanelHighlightRef);
        }
    }

    /// <summary>
    /// Only closes navigation while this selector is at ReadySelection; at Ready the panel is
    /// driven by Update instead.
    /// </summary>
    private void SelectorReserveCanceled(CharacterSelector updatedSelector)
    {
        if(selector.SelectorNumber != updatedSelector.SelectorNumber) return;
        if(selector.Location != CharacterSelectorLocation.ReadySelection) return;
        
        UINavigator.DisableNavigation();
    }

    /// <summary>
    /// Sets the sprite, plays the Show animation trigger and unsubscribes once the matching load
    /// arrives.
    /// </summary>
    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        if (operationID != "ReadyMenu" + selectorNumber) return;
        
        CharacterRender.sprite = sprite;
        CharacterRenderAnimator.SetTrigger("Show");
        
        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
    }

    /// <summary>
    /// Besides marking ready, gives the player the saved default input profile.
    /// </summary>
    public void SelectReady()
    {
        selector.SetReady(true);
        
        stellarInputSystem.AssignInputProfile(saveManager.Data.DefaultProfile, selector.PlayerIndex);

        staltaRioudioSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/PlayerReady");
    }

    public void SelectEdit()
    {
        // Marks CPU editing on the shared character select before moving to the edit menu, so the
        // edit applies to a CPU selector.
        if (selector.IsCPU)
        {
            characterSelect.EditingCPU = true;
        }
        selector.SetLocation(CharacterSelectorLocation.EditMenu);
    }

    public void SelectDelete()
    {
        selector.RemoveSelector();
    }

    /// <summary>
    /// Drops the remembered highlight before control passes to the neighbouring selector.
    /// </summary>
    public void RightMenuOverflow()
    {
        UINavigator.LastHighlightedElement = null;
        characterSelect.SelectorsManager.ChangeToRightSelector(selector);
    }
    
    public void LeftMenuOverflow()
    {
        UINavigator.LastHighlightedElement = null;
        characterSelect.SelectorsManager.ChangeToLeftSelector(selector);
    }

    /// <summary>
    /// Cancels only when no active runner menu panel belongs to the same player; a null entry in
    /// CharacterPanels ends the check without cancelling.
    /// </summary>
    public void ClickCancelReady()
    {
        foreach (var panel in CharacterPanels)
        {
            if (panel == null) return;
            var playerRunnerPanel = panel.GetSubPanel(CharacterSelectorLocation.RunnerMenu);

            if(playerRunnerPanel.selector.PlayerIndex == selector.PlayerIndex && playerRunnerPanel.gameObject.activeSelf) return;
        }
        CancelReady();
    }
    
    public void CancelReady()
    {
        selector.SetReady(false);

        staltaRioudioSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Back");

        // Online, leaving ready returns to ReadySelection; offline it returns to the runner menu.
        if (stellarOnlineSystem.OnlineActive)
        {
            selector.SetLocation(CharacterSelectorLocation.ReadySelection);
        }
        else
        {
            selector.SetLocation(CharacterSelectorLocation.RunnerMenu);
        }

    }
    
    private void Update()
    {
        //Ignore if selector is not reserved
        if(!selector.Reserved) return;

        // Only the Ready location reads input here: cancel works unless the character select is
        // ReadyToStart, and left/right switch selectors only when there is more than one.
        switch (selector.Location)
        {
            case CharacterSelectorLocation.Ready:
            {
                if (stellarInputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Cancel) && !characterSelect.ReadyToStart)
                {
                    CancelReady();
                }

                if (characterSelect.SelectorsManager.Selectors.Count > 1)
                {
                    if (stellarInputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Right))
                    {
                        characterSelect.SelectorsManager.ChangeToRightSelector(selector);
                    }
                    else if (stellarInputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Left))
                    {
                        characterSelect.SelectorsManager.ChangeToLeftSelector(selector);
                    }
                }
            }
                break;
        }

        // Option1 opens the edit menu in any location; for a CPU selector only when its player
        // index is 0, for a human always.
        if (stellarInputSystem.GetUIInputDown(selector.InputDeviceIndex, UIKey.Option1))
        {
            if (selector.IsCPU)
            {
                if (selector.PlayerIndex == 0)
                {
                    SelectEdit();
                }
            }
            else
            {
                SelectEdit();
            }
        }
    }

    /// <summary>
    /// Unsubscribing here matches the subscriptions made in Show.
    /// </summary>
    public override void Clean()
    {
        base.Clean();
        
        CharacterSelector.SelectorReserved -= SelectorReserved;
        CharacterSelector.SelectorReserveCanceled -= SelectorReserveCanceled;
    }
}
