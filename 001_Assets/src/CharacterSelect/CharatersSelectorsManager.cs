/*
 * Owns the fixed pool of selectors on the character-select screen, plus a separate list of
 * delete-player selectors. It allocates, moves and removes them. The create methods fill the first
 * disabled pool selector for a human or a CPU. Humans move a reservation left and right across the
 * pool. Player 0's search can land on a delete selector, which becomes ActiveDeleteSelector, and
 * Update then reads that player's input to move on or to confirm removal. Init must run first,
 * because it sets up every selector and subscribes to the static reservation events.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class CharactersSelectorsManager : SRMonoBehaviour
{
    /// <summary>
    /// Navigation uses a pool selector's SelectorNumber as its index in this list. Delete selectors
    /// are mapped back to the pool by subtracting DeletePlayerSelectors.Count from their number.
    /// </summary>
    public List<CharacterSelector> Selectors = new List<CharacterSelector>();
    public List<CharacterSelector> DeletePlayerSelectors = new List<CharacterSelector>();
    public int CurrentCPUDifficulty;
    private CharacterSelectBase characterSelect;
    private CharacterSelector ActiveDeleteSelector;

    public void Init(CharacterSelectBase characterSelect)
    {
        this.characterSelect = characterSelect;
        foreach(var selector in Selectors)
        {
            selector.Init(characterSelect);
        }

        foreach(var selector in DeletePlayerSelectors)
        {
            selector.InitDeleteSelector(characterSelect);
        }

        CharacterSelector.SelectorReserved += SelectorReserved;
        CharacterSelector.SelectorReserveCanceled += SelectorReserveCanceled;
    }

    public void CreatePlayerSelector(int playerIndex, int inputDeviceIndex, HashString characterID, int costume = 0, bool randomCharacter = false, string nickName = "")
    {
        CharacterSelector selector = GetUnusedSelector();

        if (selector == null)
        {
            return;
        }

        // If a player's moving reservation is sitting on the free selector, that reservation is
        // cancelled and moved back to that player's own selector before this one is reassigned.
        if (selector.Reserved)
        {
            selector.CancelReserve();
            GetPlayerDefaultSelector(selector.PlayerIndex).ReserveSelector(ReserveSelectorContext.None);
        }

        characterSelect.PlayerHighlights.AddPlayerHighlight(playerIndex);
        selector.Clean();
        selector.PlayerIndex = playerIndex;
        selector.InputDeviceIndex = inputDeviceIndex;
        selector.Nickname = nickName;
        selector.SetEnabled(true);
        selector.RandomCharacter = randomCharacter;
        selector.ReserveSelector(ReserveSelectorContext.None);
        selector.SetCharacterID(characterID);
        selector.SetCharacterCostume(costume, true);
        selector.SetRandomCharacter(randomCharacter);

        // Online players start at ReadySelection; offline players start at RunnerMenu.
        if (stellarOnlineSystem.OnlineActive)
        {
            selector.SetLocation(CharacterSelectorLocation.ReadySelection);
        }
        else
        {
            selector.SetLocation(CharacterSelectorLocation.RunnerMenu);
        }
    }

    public void CreateCPUSelector(CharacterSpawnData npcData)
    {
        // An NPC entry with no character id is ignored.
        if(npcData.CharacterID == (string)null)
        {
            return;
        }

        CharacterSelector selector = GetUnusedSelector();
        if (selector == null)
        {
            return;
        }

        selector.Clean();
        selector.IsCPU = true;
        selector.SetEnabled(true);
        selector.SetCharacterID(npcData.CharacterID);
        selector.SetCharacterCostume(npcData.Costume, true);
        selector.SetCPUDifficulty(npcData.Difficulty);
        var playerDetails = stellarData.CharactersDetails.GetCharacterDetails(npcData.CharacterID.Hash);
        selector.SelectedCharacterName.text = playerDetails.CharacterName.GetLocalizedString();
        // A CPU selector is ready as soon as it is created, and its nickname is the localized CPU
        // string.
        selector.SetReady(true);
        selector.RandomCharacter = npcData.RandomSelection;
        selector.Nickname = characterSelect.CPUString.GetLocalizedString();



    }

    private void Update()
    {
        if (ActiveDeleteSelector == null)
        {
            return;
        }

        // Left and right move the delete selector only when the pool has more than one selector
        // and delete selectors exist.
        if (Selectors.Count > 1 && DeletePlayerSelectors.Count > 0)
        {
            if (stellarInputSystem.GetUIInputDown(ActiveDeleteSelector.InputDeviceIndex, UIKey.Right))
            {
                ChangeToRightSelector(ActiveDeleteSelector);
            }

            else if (stellarInputSystem.GetUIInputDown(ActiveDeleteSelector.InputDeviceIndex, UIKey.Left))
            {
                ChangeToLeftSelector(ActiveDeleteSelector);
            }
        }

        if (ActiveDeleteSelector != null && stellarInputSystem.GetUIInputDown(ActiveDeleteSelector.InputDeviceIndex, UIKey.Confirm))
        {
            // The target is Selectors[SelectorNumber - DeletePlayerSelectors.Count]. For example,
            // with four delete selectors, a delete selector numbered 6 targets Selectors[2]. If
            // the target is disabled, Confirm does nothing and the delete selector stays active.
            int selectorIndex = ActiveDeleteSelector.SelectorNumber - DeletePlayerSelectors.Count;
            if (!Selectors[selectorIndex].Enabled)
            {
                return;
            }

            // The removed player's reservations are released first. The deleting player then gets
            // their own selector back, and delete mode ends.
            ReleaseReservedSelectorsByPlayerIndex(Selectors[selectorIndex].PlayerIndex);
            Selectors[selectorIndex].RemoveSelector();
            characterSelect.SelectorsManager.GetPlayerDefaultSelector(ActiveDeleteSelector.PlayerIndex).ReserveSelector(ReserveSelectorContext.None);
            ActiveDeleteSelector = null;
        }
    }

    public void ReleaseReservedSelectorsByPlayerIndex(int playerIndex)
    {
        foreach (var selector in Selectors)
        {
            if (selector.PlayerIndex == playerIndex)
            {
                selector.CancelReserve();
            }
        }
    }

    public void SetDisabledSelectorsInJoinMode()
    {
        foreach (var selector in Selectors)
        {
            if (!selector.Enabled)
            {
                selector.SetJoinMode();
            }
        }
    }

    /// <summary>
    /// Every CPU must share one difficulty: the first CPU sets it, and a mismatch returns false at
    /// once. For example, difficulties 2,2,2 with a minimum of 3 return true, while 2,3 return
    /// false. CurrentCPUDifficulty stays -1 when there are no CPUs.
    /// </summary>
    public bool MeetsBotAchievementCriteria(int minimumBots)
    {
        CurrentCPUDifficulty = -1;
        int amountOfBots = 0;
        foreach (var selector in Selectors)
        {
            if (selector.IsCPU)
            {
                if (CurrentCPUDifficulty == -1 || CurrentCPUDifficulty == selector.CPUDifficulty)
                {
                    amountOfBots++;
                    CurrentCPUDifficulty = selector.CPUDifficulty;
                }
                else
                {
                    return false;
                }
            }
        }

        return amountOfBots >= minimumBots;
    }

    /// <summary>
    /// Returns the first disabled selector in list order, or null when the pool is full.
    /// </summary>
    public CharacterSelector GetUnusedSelector()
    {
        foreach (var selector in Selectors)
        {
            if (!selector.Enabled)
            {
                return selector;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes only the first CPU in list order. Returns false when there is none.
    /// </summary>
    public bool RemoveCPUSelector()
    {
        foreach (var selector in Selectors)
        {
            if (selector.IsCPU)
            {
                selector.RemoveSelector();
                return true;
            }
        }

        return false;
    }

    public void ChangeToRightSelector(CharacterSelector currentSelector)
    {
        if (TryGetRightSelector(currentSelector, out CharacterSelector rightSelector))
        {
            currentSelector.CancelReserve();
            rightSelector.ReserveSelector(currentSelector, ReserveSelectorContext.ComingFromLeftSelector);
        }
    }

    public void ChangeToLeftSelector(CharacterSelector currentSelector)
    {
        if (TryGetLeftSelector(currentSelector, out CharacterSelector leftSelector))
        {
            currentSelector.CancelReserve();
            leftSelector.ReserveSelector(currentSelector, ReserveSelectorContext.ComingFromRightSelector);
        }
    }

    /// <summary>
    /// When the current selector is a delete selector, its index is first mapped back into the
    /// pool. The index then steps right and wraps to 0. Other players keep looping until they find
    /// a selector they can reserve, or return false on reaching themselves. Player 0 checks one
    /// neighbour only; if that one is blocked, the move lands on DeletePlayerSelectors[index - 1].
    /// For example, moving right from 1 past a blocked Selectors[2] picks DeletePlayerSelectors[1].
    /// </summary>
    private bool TryGetRightSelector(CharacterSelector currentSelector, out CharacterSelector rightSelector)
    {
        rightSelector = null;
        var index = currentSelector.SelectorNumber;
        CharacterSelector tmpSelector;

        do
        {
            if (index >= Selectors.Count)
            {
                index -= DeletePlayerSelectors.Count;
            }

            index++;
            if (index == Selectors.Count)
            {
                index = 0;
            }

            tmpSelector = Selectors[index];
            if (tmpSelector.SelectorNumber == currentSelector.SelectorNumber)
            {
                return false;
            }
            if (CanSelectorBeReserved(tmpSelector, currentSelector.PlayerIndex))
            {
                rightSelector = tmpSelector;
                if (currentSelector.PlayerIndex == 0)
                {
                    ActiveDeleteSelector = null;
                }
                return true;
            }
        } while (currentSelector.PlayerIndex != 0);

        var deleteSelector = DeletePlayerSelectors[index - 1];
        rightSelector = deleteSelector;
        ActiveDeleteSelector = rightSelector;
        return true;
    }

    /// <summary>
    /// Mirrors TryGetRightSelector but steps left, wrapping from -1 to the last pool index. Player
    /// 0 is limited to a single step here too.
    /// </summary>
    private bool TryGetLeftSelector(CharacterSelector currentSelector, out CharacterSelector leftSelector)
    {
        leftSelector = null;
        var index = currentSelector.SelectorNumber;
        CharacterSelector tmpSelector;

        do
        {
            if (index >= Selectors.Count)
            {
                index -= DeletePlayerSelectors.Count;
            }

            index--;
            if (index < 0)
            {
                index = Selectors.Count - 1;
            }

            tmpSelector = Selectors[index];
            if (tmpSelector.SelectorNumber == currentSelector.SelectorNumber)
            {
                return false;
            }
            if (CanSelectorBeReserved(tmpSelector, currentSelector.PlayerIndex))
            {
                leftSelector = tmpSelector;
                if (currentSelector.PlayerIndex == 0)
                {
                    ActiveDeleteSelector = null;
                }
                return true;
            }
        } while (currentSelector.PlayerIndex != 0);

        var deleteSelector = DeletePlayerSelectors[index - 1];
        leftSelector = deleteSelector;
        ActiveDeleteSelector = leftSelector;
        return true;
    }

    /// <summary>
    /// A reserved selector is always refused. Otherwise a selector qualifies if it is a CPU, is
    /// disabled, or belongs to the same player.
    /// </summary>
    private bool CanSelectorBeReserved(CharacterSelector selector, int playerIndex)
    {
        if (selector.Reserved)
        {
            return false;
        }

        if(!selector.IsCPU && selector.Enabled && selector.PlayerIndex != playerIndex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only when the active delete selector becomes reserved does the player highlight move onto
    /// its panel.
    /// </summary>
    private void SelectorReserved(CharacterSelector updatedSelector,ReserveSelectorContext context)
    {
        if(ActiveDeleteSelector == null)
        {
            return;
        }

        if(ActiveDeleteSelector.SelectorNumber != updatedSelector.SelectorNumber)
        {
            return;
        }

        ActiveDeleteSelector.MovePlayerHighlight(ActiveDeleteSelector.PanelHighlightRef);
    }

    private void SelectorReserveCanceled(CharacterSelector updatedSelector)
    {
        if(ActiveDeleteSelector == null)
        {
            return;
        }

        int deleteSelectorNumber = ActiveDeleteSelector.SelectorNumber;
        int updatedSelectorNumber = updatedSelector.SelectorNumber;
    }

    public int GetAmountOfEnabledSelectors()
    {
        int enabledSelectors = 0;
        foreach (var selector in Selectors)
        {
            if (selector.Enabled)
            {
                enabledSelectors++;
            }
        }

        return enabledSelectors;
    }

    public bool InputDeviceIndexAlreadyOnUse(int inputDeviceIndex)
    {
        foreach(var selector in Selectors)
        {
            if(selector.InputDeviceIndex == inputDeviceIndex && !selector.IsCPU && selector.Enabled)
            {
                return true;
            }
        }
        return false;
    }

    public int GetAmountOfEnabledPlayerSelectors()
    {
        int enabledSelectors = 0;
        foreach (var selector in Selectors)
        {
            if (selector.Enabled && selector.IsCPU == false)
            {
                enabledSelectors++;
            }
        }

        return enabledSelectors;
    }


    /// <summary>
    /// Returns the first active character that no enabled selector uses. If every one is taken it
    /// falls back to SpeedRunner.
    /// </summary>
    public HashString GetUnusedCharacterID()
    {
        foreach(var characterID in uiManager.MainMenuData.GetActiveCharacters())
        {
            bool isUsed = false;
            foreach(var selector in Selectors)
            {
                if (selector.Enabled && selector.CharacterID == characterID)
                {
                    isUsed = true;
                    break;
                }
            }
            if (isUsed == false)
            {
                return characterID;
            }
        }

        return CharacterID.SpeedRunner;
    }

    /// <summary>
    /// Needs at least two ready selectors, and at least as many ready as enabled. Ready selectors
    /// are counted whether enabled or not. For example, 3 enabled with 2 ready returns false.
    /// </summary>
    public bool AreAllSelectorsReady()
    {
        var readySelectors = 0;
        var enabledSelectors = 0;
        foreach (var selector in Selectors)
        {
            if (selector.Enabled)
            {
                enabledSelectors++;
            }

            if (selector.Ready)
            {
                readySelectors++;
            }
        }

        if (readySelectors < 2)
        {
            return false;
        }

        if (readySelectors < enabledSelectors)
        {
            return false;
        }

        return true;
    }

    public void CancelReserveOnAllSelectors()
    {
        foreach (var selector in Selectors)
        {
            selector.CancelReserve();
        }
    }

    /// <summary>
    /// A player's default selector is their enabled, non-CPU one. Their current selector is
    /// whichever reserved selector carries their index, which may be one they moved onto.
    /// </summary>
    public CharacterSelector GetPlayerDefaultSelector(int playerIndex)
    {
        foreach (var selector in Selectors)
        {
            if (selector.Enabled && !selector.IsCPU && selector.PlayerIndex == playerIndex)
            {
                return selector;
            }
        }

        return null;
    }

    public CharacterSelector GetPlayerCurrentSelector(int playerIndex)
    {
        foreach (var selector in Selectors)
        {
            if (selector.Reserved && selector.PlayerIndex == playerIndex)
            {
                return selector;
            }
        }

        return null;
    }

    /// <summary>
    /// Each selector is cleaned before it is disabled.
    /// </summary>
    public void Disable()
    {
        foreach (var selector in Selectors)
        {
            selector.Clean();
            selector.Disable();
        }
    }
}
