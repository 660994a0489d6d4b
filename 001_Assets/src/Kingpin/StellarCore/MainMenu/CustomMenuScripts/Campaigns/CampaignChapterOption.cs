/*
 * Shows one campaign chapter in the campaign menu and fills the menu's shared detail panels when
 * the chapter is highlighted. Init binds the option to its menu and chapter data, takes the
 * chapter picture from the menu's preloaded sprite pool and records whether it is locked.
 * ToggleHighlight then writes the best time, rank icon, title and highlight position into objects
 * owned by the menu. Init must run before highlighting does anything, and CleanChapterData clears
 * that state again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using Quantum;
using UnityEngine.AddressableAssets;

public class CampaignChapterOption : UINavigationElement
{
    [SerializeField] public Animator ChapterOptionAnimator;
    [SerializeField] public Image ChapterImage;
    [SerializeField] public RectTransform HighlightRef;
    [SerializeField] public GameObject Locked;

    /// <summary>
    /// Set only by Init. ToggleHighlight and DisplayLoadedSprite both read these fields.
    /// </summary>
    private CampaignChapterData chapterData;
    private CampaignMenu campaignMenu;

    /// <summary>
    /// Guard flag: ToggleHighlight ignores calls until Init sets it, and CleanChapterData clears
    /// it.
    /// </summary>
    public bool Initialized;

    private UIManager uiManager { get { return GameManager.Instance.UIManager; } }
    private SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }

    private bool isLocked;

    public void Init(CampaignMenu campaignMenu, CampaignChapterData chapterData, ChapterStatus chapterStatus)
    {
        gameObject.SetActive(true);
        this.chapterData = chapterData;
        this.campaignMenu = campaignMenu;
        // This works only because campaignMenu is assigned on the line above, since
        // DisplayLoadedSprite reads the menu's sprite pool.
        ChapterImage.sprite = DisplayLoadedSprite(chapterData.SpriteReference);
        isLocked = chapterStatus.Locked;
        Locked.SetActive(chapterStatus.Locked);
        Enabled = true;
        Initialized = true;
    }

    /// <summary>
    /// Looks the asset GUID up in the menu's pool of already loaded sprites and loads nothing
    /// itself. On a miss it logs and returns null, which leaves the Image without a sprite.
    /// </summary>
    public Sprite DisplayLoadedSprite(AssetReference targetReference)
    {
        string guid = targetReference.AssetGUID;
        if (campaignMenu.spritePool.TryGetValue(guid, out CampaignCutscenesMediaHUD.SpriteAssetInfo spriteInfo))
        {
            return spriteInfo.Sprite;
        }

        Debug.Log("The sprite " + guid + " is not in the loaded folder label.");
        return null;
    }

    public override void ElementSelected(int playerIndex)
    {
        if (isLocked)
        {
            // Locked chapters still go on to the base selection below; the trigger only adds the
            // locked animation.
            ChapterOptionAnimator.SetTrigger("Locked");
        }

        base.ElementSelected(playerIndex);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        if (!Initialized) return;
        
        base.ToggleHighlight(highlighted, playerIndex);
        
        // Only a highlight writes to the shared panels. Unhighlighting leaves them as they are
        // until the next highlighted option overwrites them.
        if (highlighted)
        {
            if (!isLocked)
            {
                campaignMenu.BestTimeObject.SetActive(true);
                campaignMenu.LockedChapterObject.SetActive(false);
                campaignMenu.HoveredChapterImage.sprite = DisplayLoadedSprite(chapterData.SpriteReference);

                // Get the best loaded time
                var isAnyBestTime = false;
                var bestTime = 0f;
                var bestRank = ChapterScoreRank.C;
                // Takes the first save entry whose chapter ID and difficulty both match. A record
                // for the same chapter on another difficulty is not used.
                for (int i = 0; i < saveManager.Data.BestChapterTimes.Count; i++)
                {
                    BestChapterTime item = saveManager.Data.BestChapterTimes[i];
                    if (item.ChapterID == chapterData.ID && item.Difficulty == campaignMenu.currentDifficulty)
                    {
                        isAnyBestTime = true;
                        bestTime = item.BestTime;
                        bestRank = item.ChapterRank;
                        break;
                    }
                }
                // With no matching record, the chapter's DefaultBestTime is shown and the rank
                // icon is hidden.
                if (!isAnyBestTime)
                {
                    bestTime = chapterData.DefaultBestTime;
                    campaignMenu.ChapterRank.gameObject.SetActive(false);
                }
                else
                {
                    campaignMenu.ChapterRank.gameObject.SetActive(true);
                    campaignMenu.ChapterRank.sprite = uiManager.RanksUIData.GetRankData(bestRank).RankSprite;
                }
                
                campaignMenu.BestTimeText.text = uiManager.SecondsToTimeFullFormat(bestTime);
                campaignMenu.UpdateChapterTitle(chapterData.LocalizedName.GetLocalizedString());
                campaignMenu.PlayerHighlights.MovePlayerHighlight(0, HighlightRef);
            }
            else
            {
                campaignMenu.BestTimeObject.SetActive(false);
                campaignMenu.LockedChapterObject.SetActive(true);
                // A locked chapter blanks the title and hides the best time, but the highlight
                // still moves onto it.
                campaignMenu.UpdateChapterTitle("");
                campaignMenu.PlayerHighlights.MovePlayerHighlight(0, HighlightRef);
            }
            
        }
    }

    /// <summary>
    /// Leaves isLocked and the sprite in place, so Init must be called again before the option is
    /// reused.
    /// </summary>
    public void CleanChapterData()
    {
        Initialized = false;
        chapterData = null;
    }

    public void OnDestroy()
    {
        // The call goes to the shared menu rather than this option, so every destroyed option
        // makes it.
        campaignMenu.ClearLoadedSprites();
    }
}
