/*
 * Join panel for one selector. It picks the join icon for the platform, and while shown it listens
 * to the static selector events to highlight the add-CPU button for a reserved selector and to
 * show a tip on the one unused selector when exactly one selector is enabled. Update lets the
 * reserved selector in the join menu confirm to add a CPU or move left and right between
 * selectors. Show subscribes to the events and Clean unsubscribes, so the two must come in pairs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectJoinMenu : CharacterSelectSubPanel
{
    [SerializeField] public GameObject TipText = null;
    [SerializeField] public UINavigationElement AddCPUButton= null;

    [SerializeField] public Sprite PCIcon;
    [SerializeField] public Sprite SwitchIcon;
    [SerializeField] public Sprite PSIcon;
    [SerializeField] public Sprite XboxIcon;
    [SerializeField] public Image JoinIcon;
    [SerializeField] public Transform CharacterPanels;


    public override void Initialize( int selectorNumber, CharacterSelectBase characterSelect )
    {
        base.Initialize( selectorNumber, characterSelect );
        TipText.SetActive( false );

        GamePlatform platform = stellarPlatformSystem.Platform;
        
        // The Xbox, PlayStation and Switch families each share one icon; any other platform falls
        // back to the PC icon.
        if ( platform == GamePlatform.XboxOne || platform == GamePlatform.XboxSeries)
        {
            JoinIcon.sprite = XboxIcon;
        }
        else if (platform == GamePlatform.PS5 || platform == GamePlatform.PS4)
        {
            JoinIcon.sprite = PSIcon;
        }
        else if ( platform == GamePlatform.Switch || platform == GamePlatform.Switch2 )
        {
            JoinIcon.sprite = SwitchIcon;
        }
        else
        {
            JoinIcon.sprite = PCIcon;
        }
    }

    public override void Show()
    {
        base.Show();
        CharacterSelector.SelectorReserved += SelectorReserved;
        CharacterSelector.SelectorReserveCanceled += SelectorReserveCanceled;
        CharacterSelector.SelectorUpdated += SelectorUpdated;

        if ( selector.Reserved )
        {
            AddCPUButton.ToggleHighlight( true );
        }
    }

    void SelectorReserved( CharacterSelector updatedSelector, ReserveSelectorContext context )
    {
        // The events are static and fire for every selector, so each handler skips other selectors
        // and, here, selectors no longer in the join menu.
        if ( selector.SelectorNumber != updatedSelector.SelectorNumber )
            return;

        if ( selector.Location != CharacterSelectorLocation.JoinMenu )
            return;

        TipText.SetActive( false );
        AddCPUButton.ToggleHighlight( true, selector.PlayerIndex );
    }

    void SelectorReserveCanceled( CharacterSelector updatedSelector )
    {
        if ( selector.SelectorNumber != updatedSelector.SelectorNumber )
            return;

        if ( selector.Location != CharacterSelectorLocation.JoinMenu )
            return;

        AddCPUButton.ToggleHighlight( false );
    }

    void SelectorUpdated( CharacterSelector updatedSelector )
    {
        // With one enabled selector, only the unused selector's panel turns its tip on and other
        // panels leave theirs as they are; with any other count each panel hides it.
        if ( characterSelect.SelectorsManager.GetAmountOfEnabledSelectors() == 1 )
        {
            CharacterSelector notUsedSelector = characterSelect.SelectorsManager.GetUnusedSelector();
            if ( notUsedSelector != null && notUsedSelector.SelectorNumber == selectorNumber )
                TipText.SetActive( true );
        }
        else
        {
            TipText.SetActive( false );
        }
    }

    public void SelectAddCPU()
    {
        // For player 1, adding a CPU is blocked while any character panel's runner-menu sub-panel
        // belonging to player 1 is active.
        if ( selector.PlayerIndex == stellarDataSystem.Player1Index )
        {
            for ( int i = 0; i < CharacterPanels.childCount; ++i )
            {
                CharacterSelectSubPanel panel = CharacterPanels.GetChild( i ).GetComponent<CharacterSelectPanel>().GetSubPanel( CharacterSelectorLocation.RunnerMenu );
                if ( panel.selector.PlayerIndex == stellarDataSystem.Player1Index )
                {
                    if ( panel.gameObject.activeSelf )
                        return;
                }
            }
        }

        selector.EnableCPU();
    }

    void Update()
    {
        if ( !selector.Reserved )
            return;
        if ( selector.Location != CharacterSelectorLocation.JoinMenu )
            return;

        if ( stellarInputSystem.GetUIInputDown( selector.InputDeviceIndex, UIKey.Confirm ) )
        {
            // Confirm triggers the add-CPU button's selection, so the button's own handling runs
            // instead of this panel's.
            AddCPUButton.Selection( -1, true );
        }

        // Moving between selectors needs at least two of them.
        if ( characterSelect.SelectorsManager.Selectors.Count > 1 )
        {
            if ( stellarInputSystem.GetUIInputDown( selector.InputDeviceIndex, UIKey.Right ) )
            {
                characterSelect.SelectorsManager.ChangeToRightSelector( selector );
            }
            else if ( stellarInputSystem.GetUIInputDown( selector.InputDeviceIndex, UIKey.Left ) )
            {
                characterSelect.SelectorsManager.ChangeToLeftSelector( selector );
            }
        }
    }

    public override void Clean()
    {
        base.Clean();

        CharacterSelector.SelectorReserved -= SelectorReserved;
        CharacterSelector.SelectorReserveCanceled -= SelectorReserveCanceled;
        CharacterSelector.SelectorUpdated -= SelectorUpdated;
    }
}
