/*
 * Fills the panel's child tiles in order: slot 0 becomes the random option, the next slots take
 * each active level's stage data, and leftover children are hidden. Initialize hands the hub to
 * every child before filling them. Show then adds player 0's highlight and turns on all used
 * highlights.
 */
using Quantum;
using UnityEngine;

public class MainMenuLevelSelectPanel : MainMenuSubPanel
{
    public Transform LevelOptions;

    public override void Initialize(MainMenuHub newMainMenu)
    {
        base.Initialize(newMainMenu);

        for (int i = 0; i < LevelOptions.childCount; i++)
        {
            var levelOption = GetLevelOption(i);
            levelOption.Init(newMainMenu);
        }

        SetOptionsData();
    }

    public override void Show()
    {
        base.Show();

        newMainMenu.PlayerHighlights.AddPlayerHighlight(0);
        newMainMenu.PlayerHighlights.ToggleAllUsedHighlights(true);
    }

    void SetOptionsData()
    {
        //Random option
        GetLevelOption(0).SetRandomMode();
        GetLevelOption(0).ToggleElement(true);

        // Starts at 1 because slot 0 is the random option, so level i goes to child i + 1.
        int index = 1;

        var activeLevels = uiManager.MainMenuData.ActiveLevels;

        for (int i = 0; i < activeLevels.Count; i++)
        {
            var stageData = stellarData.StagesData.GetStageData(activeLevels[i]);
            // There must be at least ActiveLevels.Count + 1 children, or GetChild throws; for
            // example, 3 levels fill children 1 to 3 and index ends at 4.
            var levelOption = GetLevelOption(index++);
            levelOption.SetData(stageData);
            levelOption.ToggleElement(true);
        }

        //Disable unused ones
        for (int i = index; i < LevelOptions.childCount; i++)
        {
            GetLevelOption(i).ToggleElement(false);
        }

        //Ensure selected element is properly highlighted.
        this.UINavigator.HighlightFirstActiveElement(false);
    }

    /// <summary>
    /// Every child under LevelOptions is expected to carry a MainMenuLevelOption component.
    /// </summary>
    MainMenuLevelOption GetLevelOption(int index) => LevelOptions.GetChild(index).GetComponent<MainMenuLevelOption>();
}
