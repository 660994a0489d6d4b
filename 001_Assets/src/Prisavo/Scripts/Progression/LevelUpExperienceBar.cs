/*
 * Drives one experience bar on the level-up screen. Initialize sets the level number, the
 * gained-experience text and the unlock preview, then decides whether the new total crosses the
 * current level's end. It starts either a single fill animation or a level-up sequence that fills
 * the bar to full, fires the animator's LevelUp trigger, switches labels and preview to the next
 * level and fills again from empty. Both paths end in AnimateFill, which invokes
 * LevelUpBarFinished, while the shared holdFinished flag keeps the intermediate fill from
 * reporting completion.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class LevelUpExperienceBar : SRMonoBehaviour
{
    /// <summary>
    /// Signature of the callback invoked when the bar's final fill completes.
    /// </summary>
    public delegate void OnLevelUpBarFinished();

    [Header("UI Elements")] public Image LevelIcon;
    public Image UnlockIcon;
    public Image LevelBar;
    public TMP_Text Level;
    public TMP_Text ExperienceGained;
    public TMP_Text ExperiencePoints;

    [Header("Settings")] public float animationDuration = 0.5f;

    [Header("Localization")] public LocalizedString ExperiencePointsString;
    public LocalizedString ExperienceGainedString;

    public Animator Animator;
    /// <summary>
    /// Invoked from AnimateFill once the last fill ends; when null, nothing is notified.
    /// </summary>
    public OnLevelUpBarFinished LevelUpBarFinished;

    /// <summary>
    /// The outer coroutine started by Initialize, kept so a repeated Initialize can stop it first.
    /// </summary>
    private Coroutine currentAnimation;
    /// <summary>
    /// True only while LevelUpSequence runs its first fill to full, so that fill does not report
    /// completion.
    /// </summary>
    private bool holdFinished;

    public void Initialize(PlayerLevelData currentLevelData, PlayerLevelData? nextLevelData, int previousExperience, int experienceGained, int currentLevel)
    {
        Level.text = currentLevel.ToString();
        ExperienceGained.text = string.Format(ExperienceGainedString.GetLocalizedString(), experienceGained.ToString());
        // Only the first unlockable of the level is previewed; with none, the icon keeps whatever
        // sprite it already had.
        if (currentLevelData.UnlockablesData != null && currentLevelData.UnlockablesData.Count > 0)
        {
            SetUnlockImage(currentLevelData.UnlockablesData[0]);
        }
        int currentFinalExperience = previousExperience + experienceGained;
        // Reaching ExperienceEnd exactly counts as a level-up, but only when a next level exists.
        // Example: end 200, previous 180, gained 50 gives 230, so a level-up.
        bool leveledUp = currentFinalExperience >= currentLevelData.ExperienceEnd && nextLevelData.HasValue;
        if (currentAnimation != null)
        {
            StopCoroutine(currentAnimation);
        }
        // Reset because a stopped sequence may have left it true, which would swallow the
        // completion callback.
        holdFinished = false;
        if (leveledUp)
        {
            // XP carried into the next level, measured from its start: with the numbers above and
            // a next level starting at 200, this is 30.
            int remainingXP = currentFinalExperience - nextLevelData.Value.ExperienceStart;
            currentAnimation = StartCoroutine(LevelUpSequence(currentLevel, currentLevelData, nextLevelData.Value, remainingXP));
        }
        else
        {
            // Progress within the current level. Example: start 100, end 200, total 180 gives 80
            // of 100.
            int currentXP = currentFinalExperience - currentLevelData.ExperienceStart;
            int requiredXP = currentLevelData.ExperienceEnd - currentLevelData.ExperienceStart;
            ExperiencePoints.text = string.Format(ExperiencePointsString.GetLocalizedString(), currentXP, requiredXP);
            float fillAmount = MathUtils.MapRange(currentXP, 0, (currentLevelData.ExperienceEnd - currentLevelData.ExperienceStart), 0, 1);
            // Keeps totals below the level start or past its end inside the bar's 0 to 1 range.
            fillAmount = Mathf.Clamp01(fillAmount);
            currentAnimation = StartCoroutine(AnimateFill(fillAmount));
        }
    }

    private IEnumerator LevelUpSequence(int oldLevelNumber, PlayerLevelData oldLevelData, PlayerLevelData nextLevelData, int totalXP)
    {
        int requiredXP = oldLevelData.ExperienceEnd - oldLevelData.ExperienceStart;
        // The old level is shown as completed, e.g. 100 of 100 for a 100-XP span, while the bar
        // fills to full.
        ExperiencePoints.text = string.Format(ExperiencePointsString.GetLocalizedString(), requiredXP, requiredXP);
        holdFinished = true;
        yield return StartCoroutine(AnimateFill(1));
        holdFinished = false;
        Animator.SetTrigger("LevelUp");
        // Snapped to empty so the second fill grows from zero for the new level.
        LevelBar.fillAmount = 0;
        int newLevelNumber = oldLevelNumber + 1;
        Level.text = newLevelNumber.ToString();
        requiredXP = nextLevelData.ExperienceEnd - nextLevelData.ExperienceStart;
        ExperiencePoints.text = string.Format(ExperiencePointsString.GetLocalizedString(), totalXP, requiredXP);
        if (nextLevelData.UnlockablesData != null && nextLevelData.UnlockablesData.Count > 0)
        {
            SetUnlockImage(nextLevelData.UnlockablesData[0]);
        }
        else
        {
            // Cleared when the new level has no unlockables, unlike Initialize, which leaves the
            // old sprite.
            UnlockIcon.sprite = null;
        }
        float fillAmount = MathUtils.MapRange(totalXP, 0, (nextLevelData.ExperienceEnd - nextLevelData.ExperienceStart), 0, 1);
        fillAmount = Mathf.Clamp01(fillAmount);
        // Runs with holdFinished false, so this fill is the one that reports completion.
        yield return StartCoroutine(AnimateFill(fillAmount));
    }

    private IEnumerator AnimateFill(float target)
    {
        float start = LevelBar.fillAmount;
        float elapsed = 0f;
        // Differences under 0.01 skip the animation: the bar snaps and completion is reported on
        // the first step.
        if (Mathf.Abs(start - target) < 0.01f)
        {
            LevelBar.fillAmount = target;
            if (LevelUpBarFinished != null && !holdFinished)
            {
                LevelUpBarFinished();
            }
            yield break;
        }
        while (elapsed < animationDuration)
        {
            elapsed += Time.deltaTime;
            // Mathf.Lerp clamps its factor, so the frame where elapsed overshoots
            // animationDuration still lands on target.
            LevelBar.fillAmount = Mathf.Lerp(start, target, elapsed / animationDuration);
            yield return null;
        }
        // Needed when the loop never ran because animationDuration is zero or less.
        LevelBar.fillAmount = target;
        if (LevelUpBarFinished != null && !holdFinished)
        {
            LevelUpBarFinished();
        }
    }

    /// <summary>
    /// Looks up the preview sprite by the unlockable's type and ID; types not listed leave
    /// UnlockIcon unchanged.
    /// </summary>
    public void SetUnlockImage(Unlockable unlockable)
    {
        switch (unlockable.Type)
        {
            case UnlockableType.Title:
                BadgeTitleData titleData = uiManager.PlayerCustomizationData.GetTitle(unlockable.UnlockableID);
                UnlockIcon.sprite = titleData.MiniaturePreview;
                break;
            case UnlockableType.Trail:
                BadgeTrailData badgeTrailData = uiManager.PlayerCustomizationData.GetTrail(unlockable.UnlockableID);
                UnlockIcon.sprite = badgeTrailData.MiniaturePreview;
                break;
            case UnlockableType.Icon:
                BadgeIconData badgeIconData = uiManager.PlayerCustomizationData.GetIcon(unlockable.UnlockableID);
                UnlockIcon.sprite = badgeIconData.MiniaturePreview;
                break;
            case UnlockableType.CatchPhrase:
                CatchPhraseData catchPhraseData = uiManager.PlayerCustomizationData.GetCatchPhrase(unlockable.UnlockableID);
                UnlockIcon.sprite = catchPhraseData.MiniaturePreview;
                break;
            case UnlockableType.Background:
                BadgeBackgroundData badgeBackgroundData = uiManager.PlayerCustomizationData.GetBackground(unlockable.UnlockableID);
                UnlockIcon.sprite = badgeBackgroundData.MiniaturePreview;
                break;
        }
    }
}
