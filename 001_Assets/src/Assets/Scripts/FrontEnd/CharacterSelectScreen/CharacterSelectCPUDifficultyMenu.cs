/*
 * Handles a CPU difficulty choice for one selector: it stores the difficulty, gives a selector
 * with no character an unused one, and moves the selector to Ready when an existing CPU is being
 * edited or on to the runner menu otherwise.
 */
using UnityEngine;

public class CharacterSelectCPUDifficultyMenu : CharacterSelectSubPanel
{
    public void SelectDifficulty( int difficulty )
    {
        selector.SetCPUDifficulty( difficulty );
        if ( selector.CharacterID.IsEmpty() )
        {
            selector.SetCharacterID( characterSelect.SelectorsManager.GetUnusedCharacterID() );
        }
        if ( selector.EditingCPUDifficulty )
        {
            selector.EditingCPUDifficulty = false;
            characterSelect.EditingCPU = false;

            selector.SetLocation( CharacterSelectorLocation.Ready );
        }
        else
        {
            selector.SetLocation( CharacterSelectorLocation.RunnerMenu );
        }
    }

    public void CancelOption()
    {
        // Cancelling before any character is chosen picks difficulty 0 instead of backing out, so
        // a new CPU leaves with a difficulty and a character.
        if ( selector.CharacterID.IsEmpty() )
        {
            SelectDifficulty( 0 );
        }
        else
        {
            selector.EditingCPUDifficulty = false;
            ReturnToLocation( CharacterSelectorLocation.EditMenu );
        }
    }
}
