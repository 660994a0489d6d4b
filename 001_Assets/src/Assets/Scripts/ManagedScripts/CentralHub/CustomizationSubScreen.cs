/*
 * Runs the profile screen's customization picker for backgrounds, icons, catch phrases, titles and
 * trails by filling a shared pool of option widgets from the customization catalog and the saved
 * unlockables. Each Edit…Option method hides the profile's render and customization segments and
 * shows one grid: the small grid for icons, the big grid for the other four categories. It binds
 * one pooled widget per catalog entry with its equipped and owned state and a selection handler,
 * then switches off the leftover widgets. Choosing an unlocked option writes its ID into the saved
 * customization, saves, refreshes every widget through the matching Edit… method and redraws the
 * online badge. HideElements closes all of this and clears Enabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationSubScreen : SRMonoBehaviour
{
    /// <summary>
    /// Every Edit…Option method sets this to true and HideElements sets it to false;
    /// PlayerProfileMenu reads it to decide whether Cancel closes only this sub-screen or the whole
    /// profile screen, and whether a tab switch must run again.
    /// </summary>
    public bool Enabled;
    
    public PlayerProfileMenu PlayerProfileMenu;

    /// <summary>
    /// Hosts BigCustomizationOptions, which backgrounds, catch phrases, titles and trails all
    /// share.
    /// </summary>
    public PlayerProfileElement BigCustomizationElement;
    /// <summary>
    /// Hosts SmallCustomizationOptions, which only icons use.
    /// </summary>
    public PlayerProfileElement SmallCustomizationElement;

    /// <summary>
    /// Pooled widgets reused across categories, where widget i shows catalog entry i. Each list
    /// must hold at least as many widgets as the largest category that uses it, because the binding
    /// loops index the list directly with the catalog position.
    /// </summary>
    public List<CustomizationOption> BigCustomizationOptions;
    public List<CustomizationOption> SmallCustomizationOptions;

    public PlayerProfileElement CustomizationPreviewSegment;
    public Image ItemImagePreview;
    public TMPro.TMP_Text ItemTextPreview;
    public Image PreviewIconSelect;

    /// <summary>
    /// Shows the preview segment in text mode: it sets the text and hides the image, so only one
    /// preview form is visible at a time.
    /// </summary>
    public void TextPreview(string text)
    {
        CustomizationPreviewSegment.Show();
        ItemTextPreview.text = text;
        ItemImagePreview.gameObject.SetActive(false);
        ItemTextPreview.gameObject.SetActive(true);
    }

    /// <summary>
    /// Counterpart of TextPreview: it sets the sprite, shows the image and hides the text.
    /// </summary>
    public void ImagePreview(Sprite image)
    {
        CustomizationPreviewSegment.Show();
        ItemImagePreview.sprite = image;
        ItemImagePreview.gameObject.SetActive(true);
        ItemTextPreview.gameObject.SetActive(false);
    }
    
    public void EditBackgroundOption()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        
        gameObject.SetActive(true);

        // Hides the profile's render and customization segments and the other grid, so only this
        // category's grid is on screen.
        PlayerProfileMenu.CharacterRenderSegment.Hide();
        PlayerProfileMenu.CustomizationSegment.Hide();
        SmallCustomizationElement.Hide();
        
        Enabled = true;

        
        var backgrounds = uiManager.PlayerCustomizationData.Backgrounds;
        var unlockables = saveManager.Data.Unlockables;
        
        // i is declared outside the loop so the cleanup loop below continues from the first unused
        // widget. For example, with 5 backgrounds and 8 widgets, widgets 0–4 are bound and widgets
        // 5–7 are switched off.
        int i;
        BigCustomizationElement.Show();
        for (i = 0; i != backgrounds.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            // The catalog entry is resolved again by its ID through GetBackground, and the rest of
            // the loop uses that result.
            var backgroundData = uiManager.PlayerCustomizationData.GetBackground(backgrounds[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.BackgroundID == backgroundData.ID;
            // An option counts as owned when any unlockable record has this ID and the Background
            // type, so a record from another category with the same ID doesn't count.
            var haveIt = unlockables.Any(x => x.UnlockableID == backgroundData.ID && x.Type == UnlockableType.Background);
            
            // The label is null because backgrounds show as images only.
            element.Initialize(null, this, equippedIt, haveIt);
            element.SetTriggers(equippedIt, haveIt);
            element.SetImage(backgroundData.Image);
            
            BigCustomizationElement.Navigator.EnableNavigation(true);
            
            // Widgets are shared between categories, so old handlers are cleared first; otherwise
            // a click would also run the handler of a category opened earlier.
            element.SelectionEvent.RemoveAllListeners();
            // element and backgroundData are declared inside the loop body, so each handler
            // captures its own widget and entry. Clicks on locked widgets do nothing.
            element.SelectionEvent.AddListener(() =>
            {
                if (element.Unlocked)
                {
                    saveManager.Data.PlayerCustomization.BackgroundID = backgroundData.ID;
                    
                    // The save is written before the refresh, so the equipped markers and the
                    // badge reflect data that is already persisted.
                    saveManager.Save();

                    EditBackground();
                    PlayerProfileMenu.OnlineBadgeElement.SetLocalPlayerData();
                }
            });
        }

        // Deactivates the widgets past the catalog's end and clears their Enabled flag, so entries
        // left from a larger category don't stay visible.
        for (; i < BigCustomizationOptions.Count; i++)
        {
            BigCustomizationOptions[i].gameObject.SetActive(false);
            BigCustomizationOptions[i].Enabled = false;
        }
        
        CustomizationPreviewSegment.Show();
    }

    /// <summary>
    /// Rebinds each background widget with the current equipped and owned state after a selection.
    /// It leaves listeners and visibility as they are, and changes triggers only while the big
    /// grid's own GameObject is active.
    /// </summary>
    public void EditBackground()
    {
        var backgrounds = uiManager.PlayerCustomizationData.Backgrounds;
        var unlockables = saveManager.Data.Unlockables;
        
        for (var i = 0; i != backgrounds.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var backgroundData = uiManager.PlayerCustomizationData.GetBackground(backgrounds[i].ID);

            var equippedIt = saveManager.Data.PlayerCustomization.BackgroundID == backgroundData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == backgroundData.ID && x.Type == UnlockableType.Background);
            
            element.Initialize(null, this, equippedIt, haveIt);
            element.SetImage(backgroundData.Image);
            
            if (BigCustomizationElement.gameObject.activeSelf)
            {
                element.UpdateTriggers(equippedIt, haveIt);
            }
        }
    }

    /// <summary>
    /// Same flow as EditBackgroundOption, but it uses the small grid and its widgets for icons and
    /// hides the big grid instead.
    /// </summary>
    public void EditIconOption()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        
        gameObject.SetActive(true);

        PlayerProfileMenu.CharacterRenderSegment.Hide();
        PlayerProfileMenu.CustomizationSegment.Hide();
        BigCustomizationElement.Hide();
        
        Enabled = true;

        
        var icons = uiManager.PlayerCustomizationData.Icons;
        var unlockables = saveManager.Data.Unlockables;
        
        int i;
        SmallCustomizationElement.Show();
        for (i = 0; i != icons.Count; i++)
        {
            var element = SmallCustomizationOptions[i];
            var iconData = uiManager.PlayerCustomizationData.GetIcon(icons[i].ID);

            var equippedIt = saveManager.Data.PlayerCustomization.IconID == iconData.ID;
            // Ownership requires the Icon type as well as a matching ID.
            var haveIt = unlockables.Any(x => x.UnlockableID == iconData.ID && x.Type == UnlockableType.Icon);
            
            element.Initialize(null, this, equippedIt, haveIt);
            element.SetTriggers(equippedIt, haveIt);
            element.SetImage(iconData.Image);
            
            SmallCustomizationElement.Navigator.EnableNavigation(true);
            
            element.SelectionEvent.RemoveAllListeners();
            element.SelectionEvent.AddListener(() =>
            {
                if (element.Unlocked)
                {
                    saveManager.Data.PlayerCustomization.IconID = iconData.ID;
                    
                    saveManager.Save();

                    EditIcon();
                    PlayerProfileMenu.OnlineBadgeElement.SetLocalPlayerData();
                }
            });
        }
        
        for (; i < SmallCustomizationOptions.Count; i++)
        {
            SmallCustomizationOptions[i].gameObject.SetActive(false);
            SmallCustomizationOptions[i].Enabled = false;
        }
        
        CustomizationPreviewSegment.Show();
    }

    /// <summary>
    /// Refreshes the icon widgets after a selection and changes triggers only while the small grid
    /// is active.
    /// </summary>
    public void EditIcon()
    {
        var icons = uiManager.PlayerCustomizationData.Icons;
        var unlockables = saveManager.Data.Unlockables;
        
        for (var i = 0; i != icons.Count; i++)
        {
            var element = SmallCustomizationOptions[i];
            var iconData = uiManager.PlayerCustomizationData.GetIcon(icons[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.IconID == iconData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == iconData.ID && x.Type == UnlockableType.Icon);
            
            element.Initialize(null, this, equippedIt, haveIt);
            element.SetImage(iconData.Image);
            
            if (SmallCustomizationElement.gameObject.activeSelf)
            {
                element.UpdateTriggers(equippedIt, haveIt);
            }
        }
    }
    
    /// <summary>
    /// Catch phrases are text-only: each widget gets the localized phrase as its label and no
    /// image. Entries are read straight from the catalog list instead of being looked up by ID.
    /// </summary>
    public void EditCatchPhraseOption()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        
        gameObject.SetActive(true);

        PlayerProfileMenu.CharacterRenderSegment.Hide();
        PlayerProfileMenu.CustomizationSegment.Hide();
        SmallCustomizationElement.Hide();

        Enabled = true;
        
        
        var unlockables = saveManager.Data.Unlockables;
        var catchPhrases = uiManager.PlayerCustomizationData.CatchPhrases;

        int i;
        BigCustomizationElement.Show();
        for (i = 0; i != catchPhrases.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var catchPhraseData = catchPhrases[i];
            
            var equippedIt = saveManager.Data.PlayerCustomization.CatchPhraseID == catchPhraseData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == catchPhraseData.ID && x.Type == UnlockableType.CatchPhrase);
            
            // The phrase is localized here, once per bind, so reopening the picker picks up the
            // current locale.
            element.Initialize(catchPhraseData.PhraseString.GetLocalizedString(),this, equippedIt, haveIt);
            element.SetTriggers(equippedIt, haveIt);
            
            element.SelectionEvent.RemoveAllListeners();
            element.SelectionEvent.AddListener(() =>
            {
                if (element.Unlocked)
                {
                    saveManager.Data.PlayerCustomization.CatchPhraseID = catchPhraseData.ID;
                    
                    saveManager.Save();

                    EditCatchPhrase();
                    PlayerProfileMenu.OnlineBadgeElement.SetLocalPlayerData();
                }
            });
        }
        
        for (; i < BigCustomizationOptions.Count; i++)
        {
            BigCustomizationOptions[i].gameObject.SetActive(false);
            BigCustomizationOptions[i].Enabled = false;
        }
        
        CustomizationPreviewSegment.Show();
    }

    /// <summary>
    /// Rebinds the catch-phrase labels and equipped or owned state after a selection, using the
    /// same big-grid guard for triggers.
    /// </summary>
    public void EditCatchPhrase()
    {
        var unlockables = saveManager.Data.Unlockables;
        var catchPhrases = uiManager.PlayerCustomizationData.CatchPhrases;
        
        for (var i = 0; i != catchPhrases.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var catchPhraseData = catchPhrases[i];
            
            var equippedIt = saveManager.Data.PlayerCustomization.CatchPhraseID == catchPhraseData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == catchPhraseData.ID && x.Type == UnlockableType.CatchPhrase);
            
            element.Initialize(catchPhraseData.PhraseString.GetLocalizedString(),this, equippedIt, haveIt);
            
            if (BigCustomizationElement.gameObject.activeSelf)
            {
                element.UpdateTriggers(equippedIt, haveIt);
            }
        }
    }
    
    /// <summary>
    /// Titles follow the catch-phrase flow: a localized text label on the big grid, resolved
    /// through GetTitle by ID.
    /// </summary>
    public void EditTitleOption()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        
        gameObject.SetActive(true);

        PlayerProfileMenu.CharacterRenderSegment.Hide();
        PlayerProfileMenu.CustomizationSegment.Hide();
        SmallCustomizationElement.Hide();

        Enabled = true;
        
        
        var titles = uiManager.PlayerCustomizationData.Titles;
        var unlockables = saveManager.Data.Unlockables;

        int i;
        BigCustomizationElement.Show();
        for (i = 0; i != titles.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var titleData = uiManager.PlayerCustomizationData.GetTitle(titles[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.TitleID == titleData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == titleData.ID && x.Type == UnlockableType.Title);
            
            element.Initialize(titleData.Title.GetLocalizedString(),this, equippedIt, haveIt);
            element.SetTriggers(equippedIt, haveIt);
            
            
            element.SelectionEvent.RemoveAllListeners();
            element.SelectionEvent.AddListener(() =>
            {
                if (element.Unlocked)
                {
                    saveManager.Data.PlayerCustomization.TitleID = titleData.ID;
                    
                    saveManager.Save();

                    EditTitle();
                    PlayerProfileMenu.OnlineBadgeElement.SetLocalPlayerData();
                }
            });
        }
        
        for (; i < BigCustomizationOptions.Count; i++)
        {
            BigCustomizationOptions[i].gameObject.SetActive(false);
            BigCustomizationOptions[i].Enabled = false;
        }
        
        CustomizationPreviewSegment.Show();
    }

    /// <summary>
    /// Refreshes the title widgets after a selection; triggers change only when the big grid is
    /// active.
    /// </summary>
    public void EditTitle()
    {
        var titles = uiManager.PlayerCustomizationData.Titles;
        var unlockables = saveManager.Data.Unlockables;
        
        for (var i = 0; i != titles.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var titleData = uiManager.PlayerCustomizationData.GetTitle(titles[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.TitleID == titleData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == titleData.ID && x.Type == UnlockableType.Title);
            
            element.Initialize(titleData.Title.GetLocalizedString(),this, equippedIt, haveIt);
            
            if (BigCustomizationElement.gameObject.activeSelf)
            {
                element.UpdateTriggers(equippedIt, haveIt);
            }
        }
    }
    
    /// <summary>
    /// Trails use the big grid with image widgets, like backgrounds, and save the chosen ID into
    /// TrailID.
    /// </summary>
    public void EditTrailOption()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        
        gameObject.SetActive(true);

        PlayerProfileMenu.CharacterRenderSegment.Hide();
        PlayerProfileMenu.CustomizationSegment.Hide();

        SmallCustomizationElement.Hide();
        
        Enabled = true;
        
        
        var trails = uiManager.PlayerCustomizationData.Trails;
        var unlockables = saveManager.Data.Unlockables;

        int i;
        BigCustomizationElement.Show();
        for (i = 0; i != trails.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var trailData = uiManager.PlayerCustomizationData.GetTrail(trails[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.TrailID == trailData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == trailData.ID && x.Type == UnlockableType.Trail);
            
            element.Initialize(null,this, equippedIt, haveIt); 
            element.SetTriggers(equippedIt, haveIt);
            element.SetImage(trailData.Image);
            
            element.SelectionEvent.RemoveAllListeners();
            element.SelectionEvent.AddListener(() =>
            {
                if (element.Unlocked)
                {
                    saveManager.Data.PlayerCustomization.TrailID = trailData.ID;
                    
                    saveManager.Save();

                    EditTrail();
                    PlayerProfileMenu.OnlineBadgeElement.SetLocalPlayerData();
                }
            });
        }
        
        for (; i < BigCustomizationOptions.Count; i++)
        {
            BigCustomizationOptions[i].gameObject.SetActive(false);
            BigCustomizationOptions[i].Enabled = false;
        }
        
        CustomizationPreviewSegment.Show();
    }

    /// <summary>
    /// Refreshes the trail widgets' images and equipped or owned state after a trail is selected.
    /// </summary>
    public void EditTrail()
    {
        var trails = uiManager.PlayerCustomizationData.Trails;
        var unlockables = saveManager.Data.Unlockables;
        
        for (var i = 0; i != trails.Count; i++)
        {
            var element = BigCustomizationOptions[i];
            var trailData = uiManager.PlayerCustomizationData.GetTrail(trails[i].ID);
            
            var equippedIt = saveManager.Data.PlayerCustomization.TrailID == trailData.ID;
            var haveIt = unlockables.Any(x => x.UnlockableID == trailData.ID && x.Type == UnlockableType.Trail);
            
            element.Initialize(null,this, equippedIt, haveIt); 
            element.SetImage(trailData.Image);
            
            if (BigCustomizationElement.gameObject.activeSelf)
            {
                element.UpdateTriggers(equippedIt, haveIt);
            }
        }
    }
    
    
    /// <summary>
    /// Closes the picker. It clears input devices and deactivates the customization segment only if
    /// it is active. It then plays both grids' Hide transitions and deactivates them right away,
    /// hides the preview and clears Enabled.
    /// </summary>
    public void HideElements()
    {
        uiManager.MainMenu.Footer.SetBackAction(true);
        stellarInputSystem.CleanAllInputDevices();

        if (PlayerProfileMenu.CustomizationSegment.gameObject.activeSelf)
        {
            // Setting Active to false here means the next Show on this segment is not skipped by
            // its guard.
            PlayerProfileMenu.CustomizationSegment.gameObject.SetActive(false);
            PlayerProfileMenu.CustomizationSegment.Active = false;
        }

        SmallCustomizationElement.Hide();
        BigCustomizationElement.Hide();
        
        // Hide only plays an animation, so the grids are also deactivated to take them off screen
        // at once.
        BigCustomizationElement.gameObject.SetActive(false);
        SmallCustomizationElement.gameObject.SetActive(false);
        CustomizationPreviewSegment.Hide();
        
        Enabled = false;
    }
}
