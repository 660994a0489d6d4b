/*
 * Drives costume cycling and the skin indicator dots for one selector, found by number through the
 * main menu's current character select. Update lets a reserved, non-random selector step to the
 * next costume with Option2, and shows the indicators only in Ready, or in ReadySelection when not
 * random, and only when there is more than one costume. SetCostumeData caches the character's
 * costume list, which PreviousCostume and NextCostume use for wrapping, and lights the dot for the
 * active costume.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;


public class CharacterSelectCostumeSelector : SRMonoBehaviour
{
    [SerializeField] public TMP_Text CostumeText = null;
    [SerializeField] public GameObject CostumeChangeVFX = null;
    [SerializeField] public Sprite IndicatorOffSprite = null;
    [SerializeField] public Sprite IndicatorOnSprite = null;

    private int selectorNumber;
    /// <summary>
    /// Looked up on every access, so it follows whichever character select screen is current.
    /// </summary>
    private CharacterSelector selector { get { return uiManager.MainMenu.CurrentCharacterSelect.SelectorsManager.Selectors[selectorNumber]; } }
    private List<CharacterCostumeData> costumes = new List<CharacterCostumeData>();

    public virtual void Initialize( int selectorNumber )
    {
        this.selectorNumber = selectorNumber;
    }

    void Update()
    {
        if ( !selector.Reserved )
        {
            return;
        }

        if ( stellarInputSystem.GetUIInputDown( selector.InputDeviceIndex, UIKey.Option2 ) && !selector.RandomCharacter )
        {
            NextCostume();
        }

        if ( selector.Location == CharacterSelectorLocation.Ready || ( selector.Location == CharacterSelectorLocation.ReadySelection && !selector.RandomCharacter ) )
        {
            bool hasCostumes = costumes.Count > 1;
            if ( selector.Indicators != null )
                selector.Indicators.gameObject.SetActive( hasCostumes );
        }
        else
            if ( selector.Indicators != null )
                selector.Indicators.gameObject.SetActive( false );
    }

    public void PreviousCostume()
    {
        // With zero or one costume there is nothing to cycle; the list stays empty until
        // SetCostumeData runs.
        if ( costumes.Count < 2 )
            return;

        int newCostume = selector.CharacterCostume - 1;
        // Wraps backwards: with 3 costumes, index 0 becomes 2.
        if ( newCostume < 0 )
        {
            newCostume = costumes.Count - 1;
        }

        selector.SetCharacterCostume( newCostume, true );
        staltaRioudioSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CostumeChange", 0, 0.0f, 0 );
    }

    public void NextCostume()
    {
        if ( costumes.Count < 2 )
            return;

        int newCostume = selector.CharacterCostume + 1;
        // Wraps forwards: with 3 costumes, index 2 becomes 0.
        if ( newCostume >= costumes.Count )
        {
            newCostume = 0;
        }
        selector.SetCharacterCostume( newCostume, true );
        staltaRioudioSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CostumeChange", 0, 0.0f, 0 );
    }

    public void SetCostumeData( int costume )
    {
        if (selector.RandomCharacter)
        {
            Disable();
            return;
        }

        costumes = selector.GetCharacterCostumes();
        // costume must be a valid index into the list just fetched.
        CharacterCostumeData costumeData = costumes[costume];

        for (int i = 0; i < selector.SkinIndicators.Count; i++)
        {
            // Slots past the costume count are hidden; with 5 slots, 3 costumes and costume 1,
            // slots 0 to 2 show, slot 1 lit, and slots 3 and 4 are hidden.
            if (i < costumes.Count)
            {
                GetIndicator(i).gameObject.SetActive(true);

                if (i == costume)
                {
                    GetIndicator(i).sprite = IndicatorOnSprite;
                }
                else
                {
                    GetIndicator(i).sprite = IndicatorOffSprite;
                }
            }
            else
            {
                GetIndicator(i).gameObject.SetActive(false);
            }
        }

        CostumeText.gameObject.SetActive(true);
    }

    private UnityEngine.UI.Image GetIndicator( int index )
    {
        return selector.SkinIndicators[index].GetComponent<UnityEngine.UI.Image>();
    }

    public void Disable()
    {
        if ( selector.Indicators != null )
            selector.Indicators.gameObject.SetActive( false );
        CostumeText.gameObject.SetActive(false);
    }
}
