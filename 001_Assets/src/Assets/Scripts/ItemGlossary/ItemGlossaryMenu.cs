/*
 * A main-menu screen that shows one glossary entry at a time. Its option buttons are bound to the
 * entries in list order, and highlighting an option calls LoadItemData to fill in the title,
 * description, icon and illustration. Show resets the view to the first entry and subscribes to
 * room-info updates. Leaving with Cancel, or being pulled back when the room holds more than one
 * player, removes that subscription again. ChangeItemSprite sets the wireframe separately, using
 * CurrentItemID.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Photon.Realtime;
using Quantum;

public class ItemGlossaryMenu : MainMenuScreen
{
    public List<GlossaryMenuOption> Options;

    public TextMeshProUGUI ItemTitle;
    public TextMeshProUGUI ItemDescription;

    public Image ItemIcon;
    public Image ItemUsageIllustration;
    public Image ItemWireframe;

    [HideInInspector]
    public HashString CurrentItemID;

    [SerializeField]
    private GlossaryItemsData GlossaryItemsData;
    private OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    
    public override void Initialize()
    {
        base.Initialize();
        
        // Each entry goes to the first option not yet bound. Entries beyond the option count get
        // no option, and surplus options are left unbound.
        foreach (var glossaryItemData in GlossaryItemsData.GlossaryItemsDataList)
        {
            foreach (var option in Options)
            {
                if (option.Initialized)
                {
                    continue;
                }
                option.Initialize(this, glossaryItemData);
                break;
            }
        }
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
        if (inputSystem.GetUIInputDown(UIKey.Cancel))
        {
            Hide();
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            ReturnToPreviousScreen();
        }
    }

    public override void Show()
    {
        base.Show();

        UpdateOptionsText();

        // Assumes the list is not empty. Setting CurrentItemID here means that highlighting the
        // first option next does not reload it or replay the change animation.
        LoadItemData(GlossaryItemsData.GlossaryItemsDataList[0].ItemID);
        CurrentItemID = GlossaryItemsData.GlossaryItemsDataList[0].ItemID;
        ChangeItemSprite();

        MainMenu.Footer.SetBackAction(true);

        Animator.ResetTrigger("Hide");
        Animator.SetTrigger("Show");

        // Each way out of this screen must remove this handler again, or a later Show adds a
        // second subscription.
        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
    }

    private void UpdateOptionsText()
    {
        foreach (var option in Options)
        {
            option.UpdateItemTitle();
        }
    }
    
    private void PhotomRoomInfoUpdate()
    {
        var playersList = onlineManager.GetPlayersList();
        
        if (playersList == null)
        {
            return;
        }
        
        // With more than one player present, the glossary closes and passes the update on to the
        // previous screen.
        if (playersList.Count > 1)
        {    
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            ReturnToPreviousScreen();
            MainMenu.Header.ProfileEnabled = false;
            
            MainMenu.PreviousScreen.PhotomRoomInfoUpdate();
        }
    }

    public override void Hide()
    {
        base.Hide();

        MainMenu.Footer.SetState(ScreenFooterState.None, true);
    }

    public void LoadItemData(HashString itemID)
    {
        var itemData = GlossaryItemsData.GetGlossaryItemData(itemID);

        ItemTitle.text = itemData.ItemTitle.GetLocalizedString();
        ItemDescription.text = itemData.ItemDescription.GetLocalizedString();

        ItemIcon.sprite = itemData.ItemIcon;
        ItemUsageIllustration.sprite = itemData.UsageIllustration;
    }

    public void ChangeItemSprite()
    {
        var itemData = GlossaryItemsData.GetGlossaryItemData(CurrentItemID);

        ItemWireframe.sprite = itemData.ItemWireframe;
    }
}
