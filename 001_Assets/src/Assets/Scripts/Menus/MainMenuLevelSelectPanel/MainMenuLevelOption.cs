/*
 * Drives one level-select tile, which shows either a stage's render sprite or a fixed
 * random-choice sprite. When a player highlights the tile, that player's highlight marker moves
 * onto HighlightRef through the hub's PlayerHighlights. Init must run before any highlight,
 * because ToggleHighlight reads the stored hub.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLevelOption : UINavigationElement
{
    public Image LevelImage;
    public Sprite RandomSprite;

    public RectTransform HighlightRef;

    private MainMenuHub newMainMenu;

    Quantum.HashString levelID;

    List<int> playersHighlighting = new();

    public void Init(MainMenuHub newMainMenu)
    {
        this.newMainMenu = newMainMenu;
    }

    public void SetData(StageData stageData)
    {
        // Keeps the stage ID of the level this tile stands for; SetRandomMode leaves it unchanged.
        levelID = stageData.StageID;

        LevelImage.sprite = stageData.RenderSprite;
    }

    public void SetRandomMode()
    {
        LevelImage.sprite = RandomSprite;
    }

    public override void ElementSelected(int playerIndex)
    {
        base.ElementSelected(playerIndex);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        if (playerIndex == -1) //Device did not belong to any player, most likely mouse. So use first player controller in that case.
            playerIndex = dataSystem.Player1Index;

        // Only the highlight-on case does anything, so the marker stays where it is until another
        // tile claims it.
        if (highlighted)
        {
            newMainMenu.PlayerHighlights.MovePlayerHighlight(playerIndex, HighlightRef);
        }
    }
}
