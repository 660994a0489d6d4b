/*
 * Navigation element for one chip; when it is selected, it reports its ChipValue to the betting
 * HUD given through SetData.
 */
using UnityEngine;

public class BettingChipSelector : UINavigationElement
{
    public int ChipValue = 1;

    public RectTransform RectTransform;
    private BettingHUD bettingHUD;

    public void SetData(BettingHUD bettingHUD)
    {
        this.bettingHUD = bettingHUD;
    }

    /// <summary>
    /// SetData must run first, because bettingHUD is assigned only there.
    /// </summary>
    public override void ElementSelected(int playerIndex = 0)
    {
        base.ElementSelected(playerIndex);
        
        bettingHUD.SetChip(ChipValue);
    }
}
