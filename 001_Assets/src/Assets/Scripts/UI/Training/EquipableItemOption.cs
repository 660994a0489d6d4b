/*
 * Represents one selectable item entry in the training HUD, holding an item ID and icon, or an
 * empty ID with a placeholder sprite. When highlighted, it sends its localized name to the owning
 * HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using Quantum;

public class EquipableItemOption : UINavigationElement
{
  public HashString ItemID { get; set; }
  public Image ItemIcon;
  public Sprite NoItemSprite;

  private TrainingMatchHUD trainingMatchHUD;
  private string itemName;

  public void Initialize(TrainingMatchHUD trainingMatchHUD, ItemUIData itemUIData)
  {
    this.trainingMatchHUD = trainingMatchHUD;

    ItemID = itemUIData.ItemID;
    itemName = itemUIData.ItemName.GetLocalizedString();
    // Uses the first usage sprite as the icon, so UsageSprite must not be empty.
    ItemIcon.sprite = itemUIData.UsageSprite[0];
  }

  internal void InitializeAsNone(TrainingMatchHUD trainingMatchHUD)
  {
    this.trainingMatchHUD = trainingMatchHUD;

    ItemID = new HashString();
    // itemName is not assigned here.
    ItemIcon.sprite = NoItemSprite;
  }

  public override void ToggleHighlight(bool highlighted, int playerIndex)
  {
    base.ToggleHighlight(highlighted, playerIndex);

    // Before either initializer runs, highlighting only performs the base behaviour.
    if (trainingMatchHUD == null)
    {
      return;
    }

    if (highlighted)
    {
     trainingMatchHUD.UpdateCurrentItemName(itemName);
    }

  }
}
