/*
 * Fills the costume list for the selector's character, using one reused child option per costume
 * and hiding the rest, and shows the scroll bar only when more options are enabled than the
 * navigator's scroll threshold. Picking a costume moves online selectors to ReadySelection and
 * offline ones straight to Ready, which also ends CPU editing for a CPU.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelectCostumeMenu : CharacterSelectSubPanel
{
    [SerializeField] public Transform Options = null;
    [SerializeField] public GameObject ScrollBar = null;

    public override void Show()
    {
        base.Show();

        List< CharacterCostumeData > costumes = selector.GetCharacterCostumes();
        for ( int i = 0; i < costumes.Count; ++i )
        {
            string costumeName = costumes[i].CostumeName.GetLocalizedString();
            // The option gets this menu and its list position, so clicking it calls SelectOption
            // with that costume index.
            GetOption( i ).SetData( this, i, costumeName );
            GetOption( i ).ToggleElement( true );
        }

        for ( int i = costumes.Count; i < Options.childCount; ++i )
        {
            GetOption( i ).ToggleElement( false );
        }

        if ( UINavigator.GetEnabledElementsCount() <= UINavigator.AmountOfOptionsToEnableScroll )
            ScrollBar.SetActive( false );
        else
            ScrollBar.SetActive( true );
    }

    public void SelectOption( int costumeIndex )
    {
        selector.SetCharacterCostume( costumeIndex, true );

        if ( stellarOnlineSystem.OnlineActive )
        {
            selector.SetLocation( CharacterSelectorLocation.ReadySelection );
        }
        else
        {
            if ( selector.IsCPU )
            {
                characterSelect.EditingCPU = false;
            }

            selector.SetLocation( CharacterSelectorLocation.Ready );
        }
    }

    public void CancelOption()
    {
        ReturnToLocation( CharacterSelectorLocation.EditMenu );
    }

    public CharacterSelectCostumeOption GetOption( int index )
    {
        return Options.GetChild( index ).GetComponent<CharacterSelectCostumeOption>();
    }
}
