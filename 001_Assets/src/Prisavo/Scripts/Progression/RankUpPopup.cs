/*
 * Writes one text to every league title label, then shows or hides the popup through the
 * animator's Show and Hide triggers, with Active ignoring repeated calls.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RankUpPopup : SRMonoBehaviour
{
    public Image RankUpImage;

    public List<TMP_Text> LeagueTitles;

    public Animator RankUpAnimator;

    public bool Active;

    public void Initilize(string text)
    {
        foreach (TMP_Text title in LeagueTitles)
        {
            title.text = text;
        }
    }

    public void Show()
    {
        if (Active)
        {
            return;
        }
        gameObject.SetActive(true);
        Active = true;
        // Clearing the opposite trigger stops a still-pending Hide from firing right after Show.
        RankUpAnimator.ResetTrigger("Hide");
        RankUpAnimator.SetTrigger("Show");
    }

    public void Hide()
    {
        if (!Active)
        {
            return;
        }
        Active = false;
        RankUpAnimator.ResetTrigger("Show");
        RankUpAnimator.SetTrigger("Hide");
    }
}
