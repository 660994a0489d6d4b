/*
 * Represents one slot in the level grid, set up either as the random choice or as a specific
 * stage. Highlighting the slot writes that choice into the player's LevelSelector and stacks the
 * player's highlight marker here. Selecting it marks the player ready. Once a player is ready, the
 * slot ignores further highlights and selects from that player, so the choice stays locked until
 * the selector cancels.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectOption : UINavigationElement
{
    public Image LevelImage;
    public Sprite RandomSprite;
    public RectTransform HighlightRef;
    public GameObject Locked;

    private LevelSelectBase levelSelect;
    private HashString levelID;
    private bool isRandomOption;
    /// <summary>
    /// Players currently on this slot, in arrival order. Each player's position in the list sets
    /// where their marker sits.
    /// </summary>
    private List<int> playersHighlighting = new List<int>();

    public void Init(LevelSelectBase levelSelect)
    {
        this.levelSelect = levelSelect;
    }

    public void SetData(StageData stageData)
    {
        levelID = stageData.StageID;
        isRandomOption = false;
        LevelImage.sprite = stageData.RenderSprite;
        Locked.SetActive(stageData.Locked);
    }

    public void SetRandomMode()
    {
        LevelImage.sprite = RandomSprite;
        isRandomOption = true;
        Locked.SetActive(false);
    }

    /// <summary>
    /// Players without a selector, or who are already ready, are ignored, so a second confirm does
    /// nothing.
    /// </summary>
    public override void ElementSelected(int playerIndex)
    {
        LevelSelector selector = levelSelect.GetPlayerSelector(playerIndex);
        if (selector == null)
            return;

        // Player already set ready
        if (selector.Ready)
            return;

        base.ElementSelected(playerIndex);

        selector.SetReady(true);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        LevelSelector selector = levelSelect.GetPlayerSelector(playerIndex);

        // Player already set ready
        if (selector != null && selector.Ready)
            return;

        base.ToggleHighlight(highlighted, playerIndex);

        if (highlighted)
        {
            // Move selector player highlight to this element
            if (levelSelect.PlayerHighlights.MovePlayerHighlight(playerIndex, HighlightRef))
            {
                if (!playersHighlighting.Contains(playerIndex))
                {
                    playersHighlighting.Add(playerIndex);
                    RefreshMarkers();
                }
            }

            // A player without a selector still gets a highlight but no level choice.
            if (selector == null)
                return;

            if (isRandomOption)
            {
                selector.SetRandomLevel(true);
            }
            else
            {
                // Random mode is cleared first, and then SetLevelID picks the stage and resets its
                // layout to index 0.
                selector.SetRandomLevel(false);
                selector.SetLevelID(levelID);
            }
        }
        else
        {
            playersHighlighting.Remove(playerIndex);
            RefreshMarkers();
        }
    }

    /// <summary>
    /// Renumbers the markers after a change. For example, if players 2 and 0 are on this slot,
    /// player 2 takes marker position 0 and player 0 takes position 1.
    /// </summary>
    private void RefreshMarkers()
    {
        for (int i = 0; i < playersHighlighting.Count; i++)
        {
            levelSelect.PlayerHighlights.MovePlayerHighlightMarkerPosition(playersHighlighting[i], i);
        }
    }
}
