/*
 * Holds the state of one character-select slot (owner, CPU flag, character, costume, ready flag,
 * location) and keeps the name label, markers, spawned character preview, costume selector, world
 * background and online player properties in step with it. Most state changes end by raising the
 * static SelectorUpdated event, and reserving or cancelling also raises SelectorReserved or
 * SelectorReserveCanceled. Init must run first, because the name, difficulty and removal methods
 * read the stored characterSelect. Clean resets the data, SetJoinMode returns the slot to its
 * empty join state, and RemoveSelector frees a slot and sends it back there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using QB = Quantum.ResourceManagerStatic;
using HashString = Quantum.HashString;

public class CharacterSelector : SRMonoBehaviour
{
    #region Events
    
    public delegate void OnSelectorActivated(CharacterSelector updatedSelector, ReserveSelectorContext context);
    /// <summary>
    /// Static, so one subscription hears every selector; ReserveSelector forwards its context
    /// unchanged.
    /// </summary>
    public static OnSelectorActivated SelectorReserved;
    
    public delegate void OnSelectorDeactivated(CharacterSelector updatedSelector);
    public static OnSelectorDeactivated SelectorReserveCanceled;
    
    public delegate void OnSelectorUpdated(CharacterSelector updatedSelector);
    public static OnSelectorUpdated SelectorUpdated;

    #endregion

    #region Attributes
    
    public int SelectorNumber;

    [Header("Elements")]
    public CharacterSelectPanel Panel;
    public TMP_Text PlayerNameText;
    public Image PlayerMarker;
    public Image CPUMarker;
    public GameObject PlayerNameBackground;
    public GameObject PlayerNameBackgroundDisabled;
    public CharacterSelectCharacterSpawner CharacterSpawner;
    public CharacterSelectCostumeSelector CostumeSelector;
    public CharacterSelectWorldBackground WorldBackground;

    public List<GameObject> SkinIndicators;

    public Transform Indicators;

    public RectTransform PanelHighlightRef;
    public TMP_Text SelectedCharacterName;

    public bool EditingCPUDifficulty;

    [Header("Selector Data (Only for visualization)")]
    public bool Enabled;
    public bool Reserved;
    public bool Ready;
    public bool IsCPU;
    public int CPUDifficulty;
    /// <summary>
    /// -1 means no player is assigned; with IsCPU false, SetMarkerColor then leaves both markers as
    /// they are.
    /// </summary>
    public int PlayerIndex = -1;
    public int InputDeviceIndex = -1;
    public int PlayerProfileIndex = -1;
    public HashString CharacterID;
    /// <summary>
    /// -1 after Clean lets the first SetCharacterCostume(0) pass its equality guard.
    /// </summary>
    public int CharacterCostume = -1;
    public bool RandomCharacter;
    public CharacterSelectorLocation Location;

    public String Nickname;
    
    private CharacterSelectBase characterSelect;
    /// <summary>
    /// Marks a CharacterID picked by SetRandomCharacter, so a later explicit pick of the same ID is
    /// not skipped by SetCharacterID's guard.
    /// </summary>
    private bool characterSetByRandom;

    #endregion
    
    #region Actions

    /// <summary>
    /// Resets only data and the panel; the spawned character and costume selector stay visible
    /// unless Disable or SetJoinMode hides them.
    /// </summary>
    public void Clean()
    {
        Enabled = false;
        Reserved = false;
        Ready = false;
        IsCPU = false;
        CPUDifficulty = 0;
        PlayerIndex = -1;
        InputDeviceIndex = -1;
        PlayerProfileIndex = -1;
        CharacterID = new HashString();
        CharacterCostume = -1;
        RandomCharacter = false;
        Location = CharacterSelectorLocation.Undefined;

        Nickname = "";
        
        Panel.Clean();
        SelectorUpdated?.Invoke(this);
    }

    public void Init(CharacterSelectBase characterSelect)
    {
        this.characterSelect = characterSelect;

        Panel.Initialize(SelectorNumber, characterSelect);
        WorldBackground.Initialize(characterSelect);
        CostumeSelector.Initialize(SelectorNumber);
        
        if(SelectedCharacterName != null) SelectedCharacterName.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the reference only, skipping the panel, background and costume selector setup that
    /// Init does.
    /// </summary>
    public void InitDeleteSelector(CharacterSelectBase characterSelect)
    {
        this.characterSelect = characterSelect;
    }
    
    public void SetEnabled(bool enabled)
    {
        Enabled = enabled;

        if (enabled)
        {
            SetCurrentPlayerName();
            TogglePlayerNameBackground(true);
        }
        else
        {
            // Disabling hides only the name text; the name backgrounds keep their state.
            PlayerNameText.gameObject.SetActive(false);
        }
        
        SelectorUpdated?.Invoke(this);
    }

    public void SetCharacterID(HashString characterID)
    {
        // Example: random picks X and sets the flag; the player then chooses X directly, so the
        // call proceeds, plays the catch phrase and re-instances the preview.
        if(CharacterID == characterID && !characterSetByRandom) return;
        
        this.CharacterID = characterID;
        characterSetByRandom = false;
        
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerCharacter(characterID.Hash);
        }

        CostumeSelector.SetCostumeData(0);
        
        CharacterSpawner.InstanceCharacter(characterID.Hash, 0, RandomCharacter);

        if (!RandomCharacter)
        {
            audioManager.PlayCharacterCatchPhrase(characterID, PlayerIndex);
        }

        // showVFX is false so a character switch does not play the costume effect; if the costume
        // is already 0, this returns early and only the update below fires.
        SetCharacterCostume(0, false);
        
        SelectorUpdated?.Invoke(this);
    }

    public void SetCharacterCostume(int costume, bool showVFX = true)
    {
        // A repeated costume returns without any update event.
        if(CharacterCostume == costume) return;
        
        // Turned off first so that setting it active below re-enables it on each change.
        CostumeSelector.CostumeChangeVFX.SetActive(false);

        CharacterCostume = costume;
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerCharacterCostume(costume);
        }
        
        CostumeSelector.SetCostumeData(costume);
        CharacterSpawner.InstanceCharacter(CharacterID.Hash, costume, RandomCharacter);

        if (showVFX)
        {
            CostumeSelector.CostumeChangeVFX.SetActive(true);
        }
        
        SelectorUpdated?.Invoke(this);
    }

    /// <summary>
    /// Passing false only records the flag; the current character stays and the spawner is not
    /// re-enabled.
    /// </summary>
    public void SetRandomCharacter(bool random)
    {
        RandomCharacter = random;
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerCharacterIsRandom(random);
        }

        if (random)
        {
            var activeCharacters = uiManager.MainMenuData.GetActiveCharacters();
            // Candidates are active characters that also appear unlocked in the details. Example:
            // active {A, B, C}, unlocked {A, C} gives A or C, since Range's upper bound is
            // exclusive for ints.
            var characters = stellarData.CharactersDetails.Characters.FindAll(x => !x.Locked);
            var possibleCharacters = new List<HashString>();
            foreach (var character in activeCharacters)
            {
                if(characters.Any(x => x.CharacterID == character.Hash)) possibleCharacters.Add(character);
            }

            var characterIndex = UnityEngine.Random.Range(0, possibleCharacters.Count);
            
            SetCharacterID(possibleCharacters[characterIndex]);
            // Set after SetCharacterID, which clears the flag itself.
            characterSetByRandom = true;
        
            // The preview and costume selector are hidden after SetCharacterID has spawned the
            // character, so a random pick stays hidden.
            CharacterSpawner.Disable();
            CostumeSelector.Disable();
        }
        
        SelectorUpdated?.Invoke(this);
    }
    
    public void SetLocation(CharacterSelectorLocation location)
    {
        Location = location;
        // Location is stored first; SetMarkerColor and listeners read the current IsCPU and
        // PlayerIndex.
        Panel.SetSubPanel(location);
        WorldBackground.SetSelectorLocation(location, SelectorNumber, PlayerIndex, IsCPU);
        SetMarkerColor();
        
        SelectorUpdated?.Invoke(this);
    }

    public void SetReady(bool ready)
    {
        Ready = ready;
        
        if (Ready) SetLocation(CharacterSelectorLocation.Ready);
        else if (Location == CharacterSelectorLocation.Ready) SetLocation(CharacterSelectorLocation.ReadySelection);
        
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerCharacterReady(ready);
        }

        SelectorUpdated?.Invoke(this);
    }

    public void ReserveSelector(CharacterSelector selector, ReserveSelectorContext context = ReserveSelectorContext.None)
    {
        // Copies the owner's device and player index from another selector before reserving, so
        // the marker and listeners see the new owner.
        InputDeviceIndex = selector.InputDeviceIndex;
        PlayerIndex = selector.PlayerIndex;
        SetMarkerColor();

        ReserveSelector(context);
    }

    public void SetMarkerColor()
    {
        if (IsCPU)
        {
            PlayerMarker.gameObject.SetActive(false);
            CPUMarker?.gameObject.SetActive(true);
        }
        else if (PlayerIndex != -1)
        {
            PlayerMarker.gameObject.SetActive(true);
            CPUMarker?.gameObject.SetActive(false);
        }
    }

    public void ReserveSelector(ReserveSelectorContext context = ReserveSelectorContext.None)
    {
        stellarInputSystem.CleanAllInputDevices();
        
        Reserved = true;
        SelectorReserved?.Invoke(this, context);
        SelectorUpdated?.Invoke(this);
    }

    public void CancelReserve()
    {
        Reserved = false;
        SelectorReserveCanceled?.Invoke(this);
        SelectorUpdated?.Invoke(this);
    }

    public void EnableCPU()
    {
        // IsCPU is set before SetEnabled so SetCurrentPlayerName writes the CPU label.
        IsCPU = true;
        SetEnabled(true);

        // Only a slot still in the join menu moves on to difficulty selection.
        if (Location == CharacterSelectorLocation.JoinMenu)
        {
            SetLocation(CharacterSelectorLocation.CPUDifficulty);
        }
        
        TogglePlayerNameBackground(true);
        SelectorUpdated?.Invoke(this);
    }

    public void SetCPUDifficulty(int difficulty)
    {
        CPUDifficulty = difficulty;
        String difficultyString;
        // A negative difficulty gives the bare CPU label; otherwise the key is built one-based,
        // e.g. difficulty 0 reads "CPUDifficulty1" from the "MenuStrings" table.
        if (CPUDifficulty >= 0)
        {
            difficultyString = " - " + LocalizationSettings.StringDatabase.GetLocalizedString("MenuStrings", "CPUDifficulty" + (CPUDifficulty + 1));
        }
        else difficultyString = "";
        
        PlayerNameText.text = characterSelect.CPUString.GetLocalizedString() + difficultyString;
        SelectorUpdated?.Invoke(this);
    }

    public void SetJoinMode()
    {
        // Clean resets PlayerIndex to -1 and IsCPU to false, so SetLocation passes those to the
        // background and SetMarkerColor changes no marker.
        Clean();

        CostumeSelector.Disable();
        TogglePlayerNameBackground(false);
        CharacterSpawner.Disable();

        SetLocation(CharacterSelectorLocation.JoinMenu);
    }

    /// <summary>
    /// For a human slot, a count of exactly 1 enabled player selector leaves the screen instead and
    /// touches nothing else; otherwise the player's input data, device and highlight are released.
    /// For a CPU slot, the selector returned by GetPlayerDefaultSelector for its PlayerIndex is
    /// reserved instead. Both paths then fall through to SetJoinMode.
    /// </summary>
    public void RemoveSelector()
    {
        if (!IsCPU)
        {
            
            if (characterSelect.SelectorsManager.GetAmountOfEnabledPlayerSelectors() == 1)
            {
                characterSelect.ReturnToPreviousScreen("Undefined","");
                return;
            }
            
            stellarInputSystem.RemovePlayerInputData(PlayerIndex);
            stellarInputSystem.DeactivateInputDevice(InputDeviceIndex);
            characterSelect.PlayerHighlights.RemovePlayerHighlight(PlayerIndex);
            Clean();
        }
        else
        {
            characterSelect.SelectorsManager.GetPlayerDefaultSelector(PlayerIndex).ReserveSelector(ReserveSelectorContext.None);  
        }
        SetJoinMode();
        
        SelectorUpdated?.Invoke(this);
    }

    public void MovePlayerHighlight(RectTransform target)
    {
        characterSelect.PlayerHighlights.MovePlayerHighlight(PlayerIndex, target);
    }

    /// <summary>
    /// Label priority is CPU label, then online nickname, then saved profile name, then the
    /// shortening string plus a one-based slot number. Example: SelectorNumber 2 without a profile
    /// shows the shortening string followed by 3. PlayerProfileIndex is updated only on the last
    /// two paths.
    /// </summary>
    public void SetCurrentPlayerName()
    {
        if (IsCPU)
        {
            PlayerNameText.text = characterSelect.CPUString.GetLocalizedString();
            return;
        }

        if (stellarOnlineSystem.OnlineActive)
        {
            PlayerNameText.text = Nickname;
            return;
        }

        var profileIndex = stellarInputSystem.GetPlayerProfile(PlayerIndex);

        if (profileIndex == -1)
        {
            var playerIndexText = SelectorNumber + 1;
            PlayerNameText.text = characterSelect.PlayerShorteningString.GetLocalizedString() + playerIndexText;
        }
        else
        {
            var playerName = saveManager.Data.Profiles[profileIndex].ProfileName;
            PlayerNameText.text = playerName;
        }

        PlayerProfileIndex = profileIndex;
    }

    private void TogglePlayerNameBackground(bool enabled)
    {
        PlayerNameText.gameObject.SetActive(enabled);

        // The disabled background is toggled only when the normal background is assigned.
        if (PlayerNameBackground != null)
        {
            PlayerNameBackground.SetActive(enabled);
            PlayerNameBackgroundDisabled?.SetActive(!enabled);
        }
    }

    public CharacterDetails GetCharacterDetails()
    {
        return stellarData.CharactersDetails.GetCharacterDetails(CharacterID.Hash);
    }

    /// <summary>
    /// Keeps a costume when its UnlockableID is 0 or the save holds a Skins unlockable with that
    /// ID, preserving order. Example: costumes [free, locked, free] return two entries, and result
    /// index 1 is details index 2.
    /// </summary>
    public List<CharacterCostumeData> GetCharacterCostumes()
    {
        var details = GetCharacterDetails();
        var unlockables = saveManager.Data.Unlockables;

        var skins = new List<CharacterCostumeData>();
        
        for (var i = 0; i < details.Costumes.Count; i++)
        {
            var skin = details.Costumes[i];
            if(skin.UnlockableID == 0 || unlockables.Any(x => x.UnlockableID == skin.UnlockableID && x.Type == UnlockableType.Skins)) skins.Add(skin);
        }

        return skins;
    }

    /// <summary>
    /// Counts enabled non-CPU selectors across all selectors in the manager.
    /// </summary>
    private int GetPlayerNumber()
    {
        var number = 0;
        
        foreach (var selector in characterSelect.SelectorsManager.Selectors)
        {
            if (selector.Enabled && !selector.IsCPU) number++;
        }

        return number;
    }
    
    public void Disable()
    {
        Panel.gameObject.SetActive(false);
        CostumeSelector.Disable();
        PlayerNameText.gameObject.SetActive(false);
        CharacterSpawner.Disable();
        // Clean runs last and raises SelectorUpdated after everything is hidden.
        Clean();
    }

    #endregion
}
