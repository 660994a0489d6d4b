/*
 * Drives one star on the round-winner banner: it sets the medal image's sprite and changes the
 * star's look only by firing the Animator triggers for the inactive, active and highlight states.
 */
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class RoundWinnerBannerStar : MonoBehaviour
{
    public Image MedalImage;
    public Animator Animator;

    public Sprite StarEmptySprite;
    public Sprite StarHighlightedSprite;

    public void SetupMedalSprite(Sprite medalSprite)
    {
        MedalImage.sprite = medalSprite;
    }

    public void ResetStar()
    {
        Animator.SetTrigger("Inactive");
    }

    public void HighlightStarSprite()
    {
        Animator.SetTrigger("Active");
    }

    public void PlayHighlightAnimation()
    {
        Animator.SetTrigger("HighlightStar");
    }
}
