/*
 * Keeps an ordered list of navigable UI elements and a list of UIPlayerNavigator objects that each
 * track a current index into it, one per controlling player or a single one for all devices. On
 * the first OnEnable, Initialize builds the element list, numbers each element and creates the
 * player navigators; later enables only rebuild players and reset their index when
 * ResetWhenEnabled is set. Every frame Update forwards to the active player navigators. Most
 * public methods fan out to those navigators, either to all of them, to the active ones, or to
 * those matching a player index. The scroll and grid settings feed UpdateAutoScrollEnd and
 * GetGridColumnCount, and the inherited inputSystem supplies players, layers and device cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINavigator : StellarMonoBehaviour
{
    /// <summary>
    /// Position in this list is the index each element receives in Initialize and the index that
    /// player navigators move through.
    /// </summary>
    public List<ElementInfo> Elements;

    /// <summary>
    /// Each container contributes itself, if it has a UINavigationElement, followed by its direct
    /// children that have one, in sibling order; deeper descendants are not scanned.
    /// </summary>
    public List<GameObject> ElementsContainers;

    public enum NavigationStyles
    {
        Vertical,
        Horizontal,
        HorizontalBumpers,
        Grid,
        Custom
    }
    /// <summary>
    /// Only Grid is checked in this class: it selects the row-based content height calculation in
    /// UpdateAutoScrollEnd.
    /// </summary>
    public NavigationStyles NavigationStyle;

    [ShowIfEnum("NavigationStyle", NavigationStyles.Grid)]
    public GridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// Any nonzero value is returned as-is by GetGridColumnCount instead of a count derived from
    /// the layout.
    /// </summary>
    [ShowIfEnum("NavigationStyle", NavigationStyles.Grid)]
    public int ManualGridColumnAmount;

    /// <summary>
    /// When false, RefreshPlayers creates one navigator that listens to all devices; when true, it
    /// creates one per entry in inputSystem.PlayersInputData.
    /// </summary>
    public bool MultiplePlayersSupport;
    /// <summary>
    /// When set, RefreshPlayers returns before clearing, so navigators must be supplied through
    /// CreateUIPlayerNavigator or AssignSpecificPlayer.
    /// </summary>
    public bool ManualInputDevice;
    /// <summary>
    /// When set, HighlightCurrentElement and DisableAllHighlights reach every navigator, including
    /// inactive ones.
    /// </summary>
    public bool HighlightAlwaysAllowed;
    public bool MouseAlwaysAllowed;
    public bool DontHighlightWhenDisabled;
    public UINavigatorExtendedCalls ExtendedCalls;

    public bool UsedMouseInLastInput;

    [Header("Scroll Settings")]
    public bool ScrollEnabled;
    [ShowIfBool("ScrollEnabled", true)]
    public int AmountOfOptionsToEnableScroll;

    [ShowIfBool("ScrollEnabled", true)]
    public RectTransform ScrollContent;
    [ShowIfBool("ScrollEnabled", true)]
    public Vector2 ScrollStartPosition;
    [ShowIfBool("ScrollEnabled", true)]
    public Vector2 ScrollEndPosition;
    [ShowIfBool("ScrollEnabled", true)]
    public bool AutoScrollEnd = false;
    [ShowIfBool("ScrollEnabled", true)]
    public Vector2 ScrollOptionSize;
    [ShowIfBool("ScrollEnabled", true)]
    public float ScrollOptionGridSpacingSize;
    [ShowIfBool("ScrollEnabled", true)]
    public bool ScrollBarEnabled;
    [ShowIfBool("ScrollEnabled", true)]
    public RectTransform ScrollBar;
    [ShowIfBool("ScrollEnabled", true)]
    public Vector2 ScrollBarStartPosition;
    [ShowIfBool("ScrollEnabled", true)]
    public Vector2 ScrollBarEndPosition;
    [ShowIfBool("ScrollEnabled", true)]
    [Range(0, 1)]
    public bool RestrictScrollToKeyboardDevices;

    [Header("Settings")]
    public string InputLayer = "";
    public bool ResetWhenEnabled = true;
    public bool MouseActive = true;
    public bool AllowOtherPlayersMouseClick;

    [ShowIfBool("ScrollEnabled", true)]
    public float ScrollSpeed = 10;

    [ShowIfBool("ScrollEnabled", true)]
    [Range(0, 1)]
    public float mouseActivationThreshold = 0.25f;

    public UINavigationElement LastHighlightedElement { get; set; }

    /// <summary>
    /// Survives Initialize: if navigation was disabled before the first initialization, Initialize
    /// reapplies it to the newly created navigators without clearing highlights.
    /// </summary>
    bool navigationActive = true;

    public bool UseCancelEvent;

    [ShowIfBool("UseCancelEvent", true)]
    public UnityEngine.Events.UnityEvent CancelEvent;

    public bool UseHighlightEvent;

    [ShowIfBool("UseHighlightEvent", true)]
    public UnityEngine.Events.UnityEvent OnHighlightEvent;

    List<UIPlayerNavigator> playerNavigators = new List<UIPlayerNavigator>();

    /// <summary>
    /// Set at the start of Initialize so that only the first OnEnable builds elements; later
    /// enables take the reset path.
    /// </summary>
    bool initComplete;

    /// <summary>
    /// The first enable runs the full setup; later enables rebuild players and send each active
    /// navigator back to index 0 with a highlight, but do not rescan containers.
    /// </summary>
    void OnEnable()
    {
        if (initComplete == false)
        {
            Initialize();
        }
        else if (ResetWhenEnabled)
        {
            RefreshPlayers();
            foreach (UIPlayerNavigator nav in GetActivePlayerNavigators())
            {
                nav.CurrentElementIndex = 0;
                nav.HighlightCurrentElement(false);
            }
        }
    }

    public StellarInputSystem GetInputSystem()
    {
        return inputSystem;
    }

    public void Initialize()
    {
        initComplete = true;

        // With containers present, the inspector-assigned Elements are discarded; the rebuilt
        // entries carry a default CustomNavigation whose lists are null.
        if (ElementsContainers.Count > 0)
        {
            Elements.Clear();
            foreach (GameObject cont in ElementsContainers)
            {
                UINavigationElement firstNavEle = cont.GetComponent<UINavigationElement>();
                if (firstNavEle != null)
                {
                    ElementInfo tempEle = new ElementInfo()
                    {
                        Element = firstNavEle
                    };
                    Elements.Add(tempEle);
                }

                for (int i = 0; i < cont.transform.childCount; i++)
                {
                    UINavigationElement navEle = cont.transform.GetChild(i).GetComponent<UINavigationElement>();
                    if (navEle != null)
                    {
                        ElementInfo tempEle = new ElementInfo()
                        {
                            Element = navEle
                        };
                        Elements.Add(tempEle);
                    }
                }
            }
        }

        for (int i = 0; i < Elements.Count; i++)
        {
            // The index passed matches the element's position in Elements, the same index player
            // navigators store.
            Elements[i].Element.Initialize(this, i);
        }

        // Players are created only once the element list is final, then each active one starts on
        // element 0 with no sound.
        RefreshPlayers();

        foreach (UIPlayerNavigator nav in GetActivePlayerNavigators())
        {
            nav.CurrentElementIndex = 0;
            nav.HighlightCurrentElement(false);
        }

        if (navigationActive == false)
        {
            DisableNavigation(false);
        }
    }

    /// <summary>
    /// ManualInputDevice returns before Clear, so existing navigators are kept; otherwise the list
    /// is always rebuilt from scratch.
    /// </summary>
    public void RefreshPlayers()
    {
        //Deal with manual input device situation (Used for multiplayer games with global menus)
        if (ManualInputDevice)
        {
            return;
        }

        playerNavigators.Clear();
        //Deal with a single player
        if (!MultiplePlayersSupport)
        {
            // A single player uses -1 for device and player index with useAllDevices, so any
            // device drives it.
            CreateUIPlayerNavigator(-1, -1, true);
            return;
        }

        //Deal with multiple players
        foreach (PlayerInputData data in inputSystem.PlayersInputData)
        {
            CreateUIPlayerNavigator(data.InputDeviceIndex, data.PlayerIndex, false);
        }
    }

    public void ClearPlayersData()
    {
        playerNavigators.Clear();
    }

    public void CreateUIPlayerNavigator(int inputDeviceIndex, int playerIndex, bool useAllDevices)
    {
        UIPlayerNavigator nav = new UIPlayerNavigator();
        nav.Init(this, inputDeviceIndex, playerIndex, useAllDevices);
        playerNavigators.Add(nav);
    }

    /// <summary>
    /// The loop does not stop on a match, so the last navigator with this device index is removed;
    /// with no match index stays at Count and nothing is removed.
    /// </summary>
    public void RemoveUIPlayerNavigator(int inputDeviceIndex)
    {
        int index = playerNavigators.Count;

        for (int i = 0; i < playerNavigators.Count; i++)
        {
            if (i >= playerNavigators.Count) { break; }
            if (playerNavigators[i].InputDeviceIndex == inputDeviceIndex)
            {
                index = i;
            }
        }

        if (index < playerNavigators.Count)
        {
            playerNavigators.RemoveAt(index);
        }
    }

    /// <summary>
    /// Returns false without changes when the only navigator already has this player and device;
    /// otherwise replaces every navigator with one for the pair, e.g. two existing navigators
    /// become one.
    /// </summary>
    public bool AssignSpecificPlayer(int playerIndex, int inputDeviceIndex)
    {
        //Check if the player is already being controlled by this UINavigator
        if (playerNavigators.Count == 1 && playerNavigators[0].InputDeviceIndex == inputDeviceIndex
            && playerNavigators[0].PlayerIndex == playerIndex)
        {
            return false;
        }

        playerNavigators.Clear();
        CreateUIPlayerNavigator(inputDeviceIndex, playerIndex, false);
        return true;
    }

    /// <summary>
    /// GetActivePlayerNavigators returns a new list, so a navigator's Update may change
    /// playerNavigators without breaking this loop.
    /// </summary>
    void Update()
    {
        foreach (UIPlayerNavigator nav in GetActivePlayerNavigators())
        {
            nav.Update();
        }
    }

    /// <summary>
    /// A playerIndex of -1, or fewer than two navigators, highlights on every navigator in the
    /// chosen set; e.g. a single-player navigator with PlayerIndex -1 still highlights when called
    /// with playerIndex 2.
    /// </summary>
    public void HighlightCurrentElement(bool playSound = false, int playerIndex = -1)
    {
        List<UIPlayerNavigator> navigators = GetActivePlayerNavigators();
        if (HighlightAlwaysAllowed)
        {
            navigators = playerNavigators;
        }

        if (playerIndex == -1 || navigators.Count < 2)
        {
            foreach (UIPlayerNavigator nav in navigators)
            {
                nav.HighlightCurrentElement(playSound);
            }
        }
        else
        {
            foreach (UIPlayerNavigator nav in navigators)
            {
                if (nav.PlayerIndex == playerIndex)
                {
                    nav.HighlightCurrentElement(playSound);
                }
            }
        }
    }

    /// <summary>
    /// Picks the first enabled element, falling back to 0 when none is enabled, and sets it on all
    /// navigators, active or not, through SetCurrentIndex.
    /// </summary>
    public void HighlightFirstActiveElement(bool playSound = false)
    {
        int index = 0;
        for (int i = 0; i < Elements.Count; i++)
        {
            if (Elements[i].Element.Enabled)
            {
                index = i;
                break;
            }
        }

        SetCurrentIndex(index);
        HighlightCurrentElement(playSound);
    }

    /// <summary>
    /// Example in grid mode: padding 10 top and 10 bottom, cell height 100, spacing 20, 7 active
    /// elements in 3 columns gives 3 rows, so 20 + 300 + 40 = 360; with a 250-high viewport the end
    /// Y becomes start Y + 110.
    /// </summary>
    public void UpdateAutoScrollEnd()
    {
        if (!AutoScrollEnd || ScrollContent == null)
        {
            return;
        }

        // The viewport is taken to be ScrollContent's direct parent; if that parent is not a
        // RectTransform, ScrollEndPosition is left unchanged.
        var scrollViewport = ScrollContent.parent as RectTransform;
        if (scrollViewport == null)
        {
            return;
        }

        float contentHeight = 0f;

        if (NavigationStyle == NavigationStyles.Grid && GridLayoutGroup != null)
        {
            // In grid mode, only active and enabled elements add rows, so compute
            // from their count rather than the full element list.
            int activeCount = 0;
            for (int i = 0; i < Elements.Count; i++)
            {
                // An element counts only if its GameObject is active in the hierarchy and it
                // reports Enabled.
                if (Elements[i].Element.gameObject.activeInHierarchy && Elements[i].Element.Enabled)
                {
                    activeCount++;
                }
            }
            int columns = GetGridColumnCount();
            // GetGridColumnCount can return 0; treating that as one column gives each active
            // element its own row.
            if (columns <= 0)
            {
                columns = 1;
            }
            int rowCount = Mathf.CeilToInt((float)activeCount / columns);
            contentHeight = GridLayoutGroup.padding.top + GridLayoutGroup.padding.bottom;
            contentHeight += rowCount * GridLayoutGroup.cellSize.y;
            if (rowCount > 1)
            {
                contentHeight += (rowCount - 1) * GridLayoutGroup.spacing.y;
            }
        }
        else
        {
            // Rebuilding the layout first makes rect.height reflect the current children rather
            // than the last layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(ScrollContent);
            contentHeight = ScrollContent.rect.height;
        }

        // Scroll distance = how much the content can overflow the viewport.
        float overflow = contentHeight - scrollViewport.rect.height;
        // Content shorter than the viewport gives zero overflow, so the end position equals the
        // start.
        if (overflow < 0f)
        {
            overflow = 0f;
        }

        // Only Y is offset; X stays at the start position.
        ScrollEndPosition = new Vector2(ScrollStartPosition.x, ScrollStartPosition.y + overflow);
    }

    /// <summary>
    /// Scans downward from the end for an enabled element; if the scan finds none, the last index
    /// is kept. Highlights without sound.
    /// </summary>
    public void HighlightLastActiveElement()
    {
        int index = Elements.Count - 1;
        for (int i = Elements.Count - 1; i > 0; i--)
        {
            if (Elements[i].Element.Enabled)
            {
                index = i;
                break;
            }
        }

        SetCurrentIndex(index);
        HighlightCurrentElement(false);
    }

    public void HighlightIndex(int index)
    {
        SetCurrentIndex(index);
        HighlightCurrentElement(false);
    }

    /// <summary>
    /// Without HighlightAlwaysAllowed only active navigators are cleared; ignoreCurrentElement is
    /// passed through unchanged.
    /// </summary>
    public void DisableAllHighlights(bool ignoreCurrentElement = false)
    {
        List<UIPlayerNavigator> navigators = GetActivePlayerNavigators();
        if (HighlightAlwaysAllowed)
        {
            navigators = playerNavigators;
        }

        foreach (UIPlayerNavigator navigator in navigators)
        {
            navigator.DisableAllHighlights(ignoreCurrentElement);
        }
    }

    /// <summary>
    /// Only active navigators move; inactive ones keep their index.
    /// </summary>
    public void IncrementElement()
    {
        foreach (UIPlayerNavigator nav in GetActivePlayerNavigators())
        {
            nav.IncrementElement();
        }
    }

    public void DecrementElement()
    {
        foreach (UIPlayerNavigator nav in GetActivePlayerNavigators())
        {
            nav.DecrementElement();
        }
    }

    /// <summary>
    /// Applies to every navigator, active or not, with -1 meaning all players. The index is not
    /// range-checked here.
    /// </summary>
    public void SetCurrentIndex(int index, int playerIndex = -1, bool highlight = false)
    {
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (playerIndex == -1)
            {
                nav.CurrentElementIndex = index;
            }
            else if (nav.PlayerIndex == playerIndex)
            {
                nav.CurrentElementIndex = index;
            }
        }

        if (highlight)
        {
            HighlightCurrentElement(false);
        }
    }

    /// <summary>
    /// Reads the first navigator only, returning 0 when there are none.
    /// </summary>
    public int GetCurrentIndex()
    {
        if (playerNavigators.Count == 0)
        {
            return 0;
        }

        return playerNavigators[0].CurrentElementIndex;
    }

    /// <summary>
    /// Returns 0 both when no navigator has this player index and when that player is on element 0.
    /// </summary>
    public int GetCurrentIndex(int playerIndex)
    {
        if (playerNavigators.Count == 0)
        {
            return 0;
        }
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (nav.PlayerIndex == playerIndex)
            {
                return nav.CurrentElementIndex;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds a new list on each call, so callers iterate a snapshot.
    /// </summary>
    public List<UIPlayerNavigator> GetActivePlayerNavigators()
    {
        List<UIPlayerNavigator> returnArray = new List<UIPlayerNavigator>();
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (nav.Active)
            {
                returnArray.Add(nav);
            }
        }
        return returnArray;
    }

    public int GetEnabledElementsCount()
    {
        int count = 0;
        foreach (ElementInfo ele in Elements)
        {
            if (ele.Element.Enabled)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Unlike EnableNavigation it does not highlight, and unlike DisableNavigation it does not
    /// clear highlights.
    /// </summary>
    [Obsolete]
    public void ToggleNavigation(bool active)
    {
        navigationActive = active;
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            nav.Active = active;
        }
    }

    /// <summary>
    /// Marks every navigator active, then by default moves all of them to the first enabled element
    /// and highlights it.
    /// </summary>
    public void EnableNavigation(bool highlightFirstElement = true)
    {
        navigationActive = true;
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            nav.Active = true;
        }

        if (highlightFirstElement)
        {
            HighlightFirstActiveElement();
        }
    }

    /// <summary>
    /// Highlights are cleared while navigators are still active, since DisableAllHighlights skips
    /// inactive ones unless HighlightAlwaysAllowed is set.
    /// </summary>
    public void DisableNavigation(bool disableHighlights = true)
    {
        if (disableHighlights)
        {
            DisableAllHighlights();
        }

        navigationActive = false;
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            nav.Active = false;
        }
    }

    /// <summary>
    /// Every navigator with this player index is changed; activating one first calls
    /// CleanInputDevice on its device.
    /// </summary>
    public void TogglePlayerNavigator(int playerIndex, bool active)
    {
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (nav.PlayerIndex == playerIndex)
            {
                if (active)
                {
                    inputSystem.CleanInputDevice(nav.InputDeviceIndex);
                }
                nav.Active = active;
            }
        }
    }

    /// <summary>
    /// ScrollContent must be assigned. The Vector2 start converts to a local position with Z set to
    /// 0, and each navigator then resets its own scroll state.
    /// </summary>
    public void ResetScrollPosition()
    {
        ScrollContent.localPosition = ScrollStartPosition;
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            nav.ResetScroll();
        }
    }

    /// <summary>
    /// True only when the input system's current layer matches InputLayer and at least one
    /// navigator is active.
    /// </summary>
    public bool IsActive()
    {
        if (InputLayer != inputSystem.CurrentLayer)
        {
            return false;
        }

        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (nav.Active)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the first navigator with this player index; false when none matches.
    /// </summary>
    public bool IsPlayerActive(int playerIndex)
    {
        foreach (UIPlayerNavigator nav in playerNavigators)
        {
            if (nav.PlayerIndex == playerIndex)
            {
                return nav.Active;
            }
        }

        return false;
    }

    /// <summary>
    /// With FixedRowCount, columns are the active children divided by the row count, rounded up;
    /// e.g. 7 active children in 2 rows gives 4. Otherwise it is the smaller of child count
    /// (inactive included) and constraintCount; e.g. 5 children with a constraint of 3 gives 3, and
    /// 2 children give 2.
    /// </summary>
    public int GetGridColumnCount()
    {
        if (ManualGridColumnAmount != 0)
        {
            return ManualGridColumnAmount;
        }

        if (GridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            int visibleCount = 0;
            for (int i = 0; i < GridLayoutGroup.transform.childCount; i++)
            {
                if (GridLayoutGroup.transform.GetChild(i).gameObject.activeSelf)
                {
                    visibleCount++;
                }
            }

            int rowCount = GridLayoutGroup.constraintCount;
            if (rowCount > 0)
            {
                return Mathf.CeilToInt((float)visibleCount / rowCount);
            }

            return 0;
        }

        int childCount = GridLayoutGroup.transform.childCount;
        int rowsCount = Mathf.CeilToInt((float)childCount / GridLayoutGroup.constraintCount);
        if (rowsCount > 0)
        {
            return Mathf.Min(childCount, GridLayoutGroup.constraintCount);
        }
        return 0;
    }

    [Serializable]
    public struct CustomNavigationData
    {
        public List<UINavigationElement> RightSelections;
        public List<UINavigationElement> LeftSelections;
        public List<UINavigationElement> UpSelections;
        public List<UINavigationElement> DownSelections;
    }

    [Serializable]
    public struct ElementInfo
    {
        public UINavigationElement Element;
        public CustomNavigationData CustomNavigation;
    }
}
