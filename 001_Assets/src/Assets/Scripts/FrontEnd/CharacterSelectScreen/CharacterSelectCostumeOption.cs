/*
 * A costume button that stores its menu and costume index from SetData and passes the index back
 * to the menu when selected; SetData must run before SelectOption.
 */
using TMPro;
using UnityEngine;

public class CharacterSelectCostumeOption : CharacterSelectPanelUINavigationElement
{
    public TMP_Text ButtonText = null;

    private CharacterSelectCostumeMenu costumeMenu = null;
    private int costumeIndex;

    public void SetData( CharacterSelectCostumeMenu costumeMenu, int costumeIndex, string costumeName )
    {
        this.costumeMenu = costumeMenu;
        this.costumeIndex = costumeIndex;

        ButtonText.text = costumeName;
    }

    public void SelectOption()
    {
        costumeMenu.SelectOption( costumeIndex );
    }
}
