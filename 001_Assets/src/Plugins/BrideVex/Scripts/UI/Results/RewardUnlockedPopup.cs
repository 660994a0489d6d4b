/*
 * Pages through the rewards earned in the last match and tournament one at a time, in a popup with
 * next, back and claim-all footer buttons. Show resets to the first reward and calls ShowReward,
 * which rebuilds the combined list from save data on every call and fills the image or text fields
 * by reward type. NextReward and PreviousReward only move currentIndex, fire an animator trigger
 * and keep IsShowingLastReward up to date; ShowReward must run again for the new index to appear.
 * Hide plays the hide animation in a coroutine and deactivates the object when it ends. The Active
 * flag blocks repeated Show and Hide calls and gates the cancel key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using Quantum;

public class RewardUnlockedPopup : SRMonoBehaviour
{
    public StellarUIAnimator Animator;
    public Image RewardImage;
    public TMP_Text RewardTextShadow;
    public TMP_Text RewardText;
    public TMP_Text RewardCount;
    public TMP_Text RewardName;
    public TMP_Text RewardDescription;

    public LocalizedString IconString;
    public LocalizedString TitleString;
    public LocalizedString CatchPhraseString;
    public LocalizedString BackgroundString;
    public LocalizedString TrailString;
    public LocalizedString SkinString;

    public LocalizedString IconDescription;
    public LocalizedString TitleDescription;
    public LocalizedString CatchPhraseDescription;
    public LocalizedString BackgroundDescription;
    public LocalizedString TrailDescription;
    public LocalizedString SkinDescription;

    public LocalizedString ContinueString;
    public LocalizedString PreviousString;
    public LocalizedString ClaimAllString;

    public ScreenFooterButton NextFooterButton;
    public ScreenFooterButton BackFooterButton;
    public ScreenFooterButton SkipFooterButton;

    public RectTransformAutoRebuild ButtonsRebuild;

    /// <summary>
    /// ShowReward sets this when the index reaches the last entry; NextReward refuses to advance
    /// while it is true, and PreviousReward clears it.
    /// </summary>
    public bool IsShowingLastReward = false;
    public bool Active = false;

    /// <summary>
    /// Zero-based position in the combined list, with match rewards first and tournament rewards
    /// after them.
    /// </summary>
    int currentIndex = 0;

    private void Update()
    {
        // Cancel steps back only while the popup is active; at index zero PreviousReward does
        // nothing.
        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel) && Active)
        {
            PreviousReward();
        }
    }

    public void Show()
    {
        // A second Show while the popup is active is ignored, so it cannot reset the index in the
        // middle of browsing.
        if (Active)
            return;
        currentIndex = 0;
        IsShowingLastReward = false;
        gameObject.SetActive(true);

        NextFooterButton.Initialize(ContinueString.GetLocalizedString(), UIKey.Confirm);
        BackFooterButton.Initialize(PreviousString.GetLocalizedString(), UIKey.Cancel);
        SkipFooterButton.Initialize(ClaimAllString.GetLocalizedString(), UIKey.Option1);

        ButtonsRebuild.Rebuild();
        Active = true;
        Animator.SetTrigger("Show");
        NextFooterButton.ToggleButton(true);
        BackFooterButton.ToggleButton(true);
        SkipFooterButton.ToggleButton(true);
        ShowReward();
    }

    public void Hide()
    {
        if (!Active)
            return;
        Active = false;
        NextFooterButton.ToggleButton(false);
        BackFooterButton.ToggleButton(false);
        SkipFooterButton.ToggleButton(false);
        // Active is cleared before the coroutine starts, so the cancel key and repeated Hide calls
        // stop at once while the hide animation still plays.
        StartCoroutine(HideAndDeactivate());
    }

    IEnumerator HideAndDeactivate()
    {
        Animator.SetTrigger("Hide");
        // After one frame, the state layer 0 is in is read, and the object is deactivated after
        // that state's length.
        yield return null;
        var animation = Animator.Animator.GetCurrentAnimatorStateInfo(0);

        float timer = animation.length;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    public void ShowReward()
    {
        // Either save list may be null and is then skipped, so the count covers only the sources
        // present.
        var unlockables = new List<Unlockable>();
        if (saveManager.Data.CurrentMatchRewards != null)
        {
            unlockables.AddRange(saveManager.Data.CurrentMatchRewards);
        }
        if (saveManager.Data.TournamentRewards != null)
        {
            unlockables.AddRange(saveManager.Data.TournamentRewards);
        }

        int max = unlockables.Count;
        // The count is shown one-based: index 0 of 3 rewards reads "1 / 3".
        RewardCount.text = $"{currentIndex + 1} / {max}";

        // With 3 rewards, index 2 equals max - 1 and marks the last reward. With none, max - 1 is
        // -1, so index 0 marks it too, and the next check returns before any field changes.
        if (currentIndex >= max - 1)
        {
            IsShowingLastReward = true;
        }

        if (currentIndex >= unlockables.Count)
            return;

        var reward = unlockables[currentIndex];
        // Icons, backgrounds and trails show an image; catch phrases and titles show text copied
        // into the shadow label as well. Types outside these cases leave the previous reward's
        // fields as they were.
        switch (reward.Type)
        {
            case UnlockableType.Icon:

                var icon = uiManager.PlayerCustomizationData.GetIcon(reward.UnlockableID);
                RewardImage.gameObject.SetActive(true);
                RewardText.gameObject.SetActive(false);
                RewardTextShadow.gameObject.SetActive(false);
                RewardImage.sprite = icon.Image;
                RewardName.text = IconString.GetLocalizedString();
                RewardDescription.text = IconDescription.GetLocalizedString();
                break;
            case UnlockableType.Background:
                var background = uiManager.PlayerCustomizationData.GetBackground(reward.UnlockableID);
                RewardImage.gameObject.SetActive(true);
                RewardText.gameObject.SetActive(false);
                RewardTextShadow.gameObject.SetActive(false);
                RewardImage.sprite = background.Image;
                RewardName.text = BackgroundString.GetLocalizedString();
                RewardDescription.text = BackgroundDescription.GetLocalizedString();
                break;
            case UnlockableType.Trail:
                var trail = uiManager.PlayerCustomizationData.GetTrail(reward.UnlockableID);
                RewardImage.gameObject.SetActive(true);
                RewardText.gameObject.SetActive(false);
                RewardTextShadow.gameObject.SetActive(false);
                RewardImage.sprite = trail.Image;
                RewardName.text = TrailString.GetLocalizedString();
                RewardDescription.text = TrailDescription.GetLocalizedString();
                break;
            case UnlockableType.CatchPhrase:
                var phrase = uiManager.PlayerCustomizationData.GetCatchPhrase(reward.UnlockableID);
                RewardImage.gameObject.SetActive(false);
                RewardTextShadow.gameObject.SetActive(true);
                RewardText.gameObject.SetActive(true);
                RewardText.text = phrase.PhraseString.GetLocalizedString();
                RewardTextShadow.text = RewardText.text;
                RewardName.text = CatchPhraseString.GetLocalizedString();
                RewardDescription.text = CatchPhraseDescription.GetLocalizedString();
                break;
            case UnlockableType.Title:
                var title = uiManager.PlayerCustomizationData.GetTitle(reward.UnlockableID);
                RewardImage.gameObject.SetActive(false);
                RewardTextShadow.gameObject.SetActive(true);
                RewardText.gameObject.SetActive(true);
                RewardText.text = title.Title.GetLocalizedString();
                RewardTextShadow.text = RewardText.text;
                RewardName.text = TitleString.GetLocalizedString();
                RewardDescription.text = TitleDescription.GetLocalizedString();
                break;
            case UnlockableType.Skins:
                // A skin is found by scanning each active character's costume list for the
                // reward's UnlockableID. The first match wins, and if nothing matches, the screen
                // does not change.
                CharacterCostumeData skin = null;
                foreach (var character in uiManager.MainMenuData.GetActiveCharacters())
                {
                    skin = stellarData.CharactersDetails.GetCharacterDetails(character.Hash
                        ).Costumes.Find(x => x.UnlockableID == reward.UnlockableID);
                    if (skin != null)
                        break;
                }

                if (skin != null)
                {
                    RewardImage.gameObject.SetActive(true);
                    RewardText.gameObject.SetActive(false);
                    RewardTextShadow.gameObject.SetActive(false);
                    RewardName.text = SkinString.GetLocalizedString();
                    RewardDescription.text = SkinDescription.GetLocalizedString();

                    // The sprite loads asynchronously and is assigned in the completion callback,
                    // so until then the image keeps the sprite it showed before.
                    var op = stellarFileLoadingSystem.LoadSprite(skin.RenderSprite);
                    op.Completed += (handle) =>
                    {
                        var obj = (Sprite)handle.Result;
                        RewardImage.sprite = obj;
                    };
                }
                break;
        }
    }

    public void NextReward()
    {
        // There is no wrap-around past the last reward.
        if (IsShowingLastReward)
            return;
        currentIndex++;
        Animator.SetTrigger("NextReward");
    }

    public void PreviousReward()
    {
        // Stops at the first reward; stepping back from the last one clears the flag so NextReward
        // can advance again.
        if (currentIndex == 0)
            return;
        if (IsShowingLastReward)
        {
            IsShowingLastReward = false;
        }
        currentIndex--;
        Animator.SetTrigger("PreviousReward");
    }
}
